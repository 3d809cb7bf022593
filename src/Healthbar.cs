/*
 * Shows a character's health as a fill image. The bar appears on each health change, stays for
 * showTime, then fades out over disappearingTime. In Awake it finds the CharLife under its root
 * object, subscribes to OnHealthChanged while enabled, and unsubscribes on disable and destroy.
 * Every child Image starts transparent and shares one alpha, and only one fade coroutine runs at a
 * time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{

    public Image healthbar;
    public bool inWorld;
    public float showTime;
    public float disappearingTime;

    CharLife charLife;
    IEnumerator coroutine;

    Image[] healthImages;

    void Awake()
    {
        healthImages = GetComponentsInChildren<Image>();

        if (charLife == null)
        {
            charLife = transform.root.GetComponentInChildren<CharLife>();
        }
    }

    void Start()
    {
        if (charLife != null)
        {
            // OnEnable runs before Start and may already have subscribed when charLife was found in
            // Awake, so that subscription is removed first and each health change calls
            // UpdateHealthBar once.
            charLife.OnHealthChanged -= UpdateHealthBar;
            charLife.OnHealthChanged += UpdateHealthBar;
        }

        foreach (Image img in healthImages)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 0f);
        }
    }

    void FixedUpdate()
    {
        if (inWorld)
        {
            // A world-space bar turns toward the main camera on each physics step so that it faces
            // the view.
            transform.LookAt(Camera.main.transform.position);
        }
    }

    void OnEnable()
    {
        if (charLife != null)
        {
            charLife.OnHealthChanged += UpdateHealthBar;
        }
    }

    void OnDisable()
    {
        if (charLife != null)
        {
            charLife.OnHealthChanged -= UpdateHealthBar;
        }
    }

    void OnDestroy()
    {
        if (charLife != null)
        {
            charLife.OnHealthChanged -= UpdateHealthBar;
        }
    }

    public void UpdateHealthBar(float currentHP, float maxHP)
    {
        // The fill is the health fraction; for example, 30 of 120 gives 0.25.
        healthbar.fillAmount = currentHP / maxHP;

        // Stopping the running fade restarts the show timer, so repeated hits keep the bar fully
        // visible.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = HealthDisappearer();
        StartCoroutine(coroutine);
    }

    public IEnumerator HealthDisappearer()
    {
        foreach (Image img in healthImages)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1f);
        }

        yield return new WaitForSeconds(showTime);

        // Alpha falls from 1 as t grows; with disappearingTime 2 and t at 0.5 it is 0.75.
        for (float t = 0; t < disappearingTime; t += Time.deltaTime)
        {
            foreach (Image img in healthImages)
            {
                img.color = new Color(img.color.r, img.color.g, img.color.b, Mathf.Lerp(1f, 0f, t / disappearingTime));
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
