/*
 * Spawns parked cars through the base Generator, tags each with its spawn id, and announces it to
 * TrafficEventMaster's OnCarSpawned listeners.
 */
using UnityEngine;
using System.Collections;

public class EmptyCarsGenerator : Generator {
    // Use this for initialization
    protected override void Start () {
        base.Start();

	}

    protected override Transform SpawnNewObject(Transform point)
    {
        int id;
        // The two-argument overload supplies the id, and the spawned object must carry StayCar and
        // CarLife components.
        Transform spawned_car = SpawnNewObject(point, out id);
        spawned_car.gameObject.GetComponent<StayCar>().id = id;
        // Skips the event when it has no subscribers.
        if (TrafficEventMaster.Instance.OnCarSpawned != null)
        {
            TrafficEventMaster.Instance.OnCarSpawned(spawned_car.GetComponent<CarLife>());
        }
        return spawned_car;
    }

    protected override IEnumerator SpawnObjects()
    {
        return base.SpawnObjects();
    }
    public override void StartGenerate()
    {
        base.StartGenerate();
    }

    public override void StopGenerate()
    {
        base.StopGenerate();
    }
}
