/*
 * Brings a window to the front on enable or Show by raising its Canvas above every other; Close
 * destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class BaseWindow : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        SetToFront();
    }

    private void SetToFront()
    {
        transform.SetAsLastSibling();
        Canvas[] canvases = FindObjectsOfType<Canvas>();
        if (canvases.Length > 0)
        {
            Array.Sort(canvases, delegate (Canvas x, Canvas y)
            {
                return x.sortingOrder < y.sortingOrder ? -1 : x.sortingOrder > y.sortingOrder ? 1 : 0;
            });
            // The array is sorted ascending, so orders 0, 3, 5 give 6; this canvas counts too, so
            // each call climbs higher.
            GetComponent<Canvas>().sortingOrder = canvases[canvases.Length - 1].sortingOrder + 1;
        }
    }

    protected virtual void Show()
    {
        SetToFront();
    }

    protected virtual void Close()
    {
        Destroy(gameObject);
    }
}
