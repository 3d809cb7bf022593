/*
 * Holds a target GameObject reference, assigned in the Inspector.
 */
using UnityEngine;


public class CloneComponents : MonoBehaviour
{
    public GameObject goTarget;
}
