/*
 * Keeps the camera at a fixed world-space offset from the target and aimed at it, moving it in the
 * physics step.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;
    public float distance = 10.0f;
    public float height = 5.0f;

    // Use this for initialization
    void Start()
    {
        // Built once in Start, so later edits to height or distance are ignored.
        offset = new Vector3(0f, height, distance);
    }

    void FixedUpdate()
    {
        if (!target)
            return;

        transform.position = target.position + offset;
        transform.LookAt(target);
    }
}
