using UnityEngine;

/// <summary>
/// Marks its object on the minimap while enabled.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
}
