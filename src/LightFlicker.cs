/*
 * Makes this object's Light flicker by lerping its intensity each frame between the Awake
 * intensity and that value minus flickerIntensity.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour
{

    public bool flicker = true;

    public float flickerIntensity = .5f;

    float baseIntensity;

    Light lightComp;

    void Awake()
    {
        lightComp = gameObject.GetComponent<Light>();
        baseIntensity = lightComp.intensity;
    }

    void Update()
    {
        if (flicker)
        {
            // A fresh random x sample each frame makes the noise jump rather than drift smoothly.
            float noise = Mathf.PerlinNoise(Random.Range(0f, 1000f), Time.time);
            lightComp.intensity = Mathf.Lerp(baseIntensity - flickerIntensity, baseIntensity, noise);
        }
    }
}
