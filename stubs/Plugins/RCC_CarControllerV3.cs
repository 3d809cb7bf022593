// Stands in for Realistic Car Controller's RCC_CarControllerV3.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CompareDistanceToCar gives the first enabled controller within radius, not the nearest one.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    static readonly List<RCC_CarControllerV3> controllers = new List<RCC_CarControllerV3>();

    public static RCC_CarControllerV3 CompareDistanceToCar(Vector3 point, float radius)
    {
        foreach (RCC_CarControllerV3 car in controllers)
            if (car.enabled && Vector3.Distance(car.transform.position, point) <= radius)
                return car;
        return null;
    }

    void OnEnable()
    {
        if (!controllers.Contains(this)) controllers.Add(this);
    }

    void OnDisable()
    {
        controllers.Remove(this);
    }
}
