/*
 * Base for held items that reparents itself to parentTransform at zero local offset on Start; On
 * and Off set the protected isOn flag and can be overridden.
 */
using UnityEngine;

public class ItemInHand : MonoBehaviour
{
    protected bool isOn;
    public Transform parentTransform;

    void Start()
    {
        transform.SetParent(parentTransform);
        transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public virtual void On()
    {
        isOn = true;
    }

    public virtual void Off()
    {
        isOn = false;
    }
}
