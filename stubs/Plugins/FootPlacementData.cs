// Stands in for the foot-placement IK plug-in's per-foot data.
using UnityEngine;

public class FootPlacementData : MonoBehaviour
{
    public float rayOffset = 0.1f;
    public float groundDistance = 0.1f;
    // 0: off the ground, 2: standing.
    public int onGraund;

    void FixedUpdate()
    {
        RaycastHit hit;
        onGraund = Physics.Raycast(transform.position + Vector3.up * rayOffset, Vector3.down, out hit, rayOffset + groundDistance) ? 2 : 0;
    }

    public float GetCurrentFootWeight()
    {
        return onGraund / 2f;
    }
}
