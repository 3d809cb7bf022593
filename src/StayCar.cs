/*
 * Tracks enabled StayCar instances in a static list so callers can find one within a radius of a
 * point; enabling reuses a null slot before appending, and disabling removes the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class StayCar : MonoBehaviour {


    public static List<StayCar> listCarControllers = new List<StayCar>();
    public int id;


    //Получить дистанцию до каждого автомобиля и возвратить обьект, если его растояние до позиции меньше radiuse 
    public static StayCar CompareDistanceToCar(Vector3 point, float radiuse)
    {
        // Returns the first match in list order, not the nearest; destroyed entries compare null
        // and are skipped.
        foreach (StayCar car in listCarControllers)

            if (car != null) 
                if (Vector3.Distance(car.transform.position, point) <= radiuse)
                    return car;
        return null;
    }

    void OnEnable()
    {
        if (!listCarControllers.Contains(this))
        {
            bool isOverwrite = false;
            for (int i = 0; i < listCarControllers.Count; i++)
                if (listCarControllers[i] == null)                
                {
                    // Reusing a destroyed car's slot keeps the list from growing.
                    listCarControllers[i] = this;
                    isOverwrite = true;
                    break;
                }

            if (!isOverwrite)
                listCarControllers.Add(this);
        }
    }
    void OnDisable()
    {
        if (listCarControllers.Contains(this))
            listCarControllers.Remove(this);
    }
}
