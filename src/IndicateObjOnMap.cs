using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks its object on the minimap while enabled.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
	public static List<IndicateObjOnMap> shown = new List<IndicateObjOnMap>();

	void OnEnable()
	{
		shown.Add(this);
	}

	void OnDisable()
	{
		shown.Remove(this);
	}
}
