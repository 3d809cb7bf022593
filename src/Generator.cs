using UnityEngine;
using System.Collections;

/// <summary>
/// Every interval, spawns a random prefab on each spawn point that is free: nothing spawned there
/// yet, or what was spawned is gone or has moved off the point.
/// </summary>
public class Generator : MonoBehaviour
{
	public Transform[] spawnPoints;
	public Transform[] prefabs;
	public float interval = 5f;
	public float freeRadius = 3f;
	Transform[] spawned;
	Coroutine generating;

	protected virtual void Start()
	{
		StartGenerate();
	}

	public virtual void StartGenerate()
	{
		if (generating == null)
			generating = StartCoroutine(SpawnObjects());
	}

	public virtual void StopGenerate()
	{
		if (generating != null)
			StopCoroutine(generating);
		generating = null;
	}

	protected virtual IEnumerator SpawnObjects()
	{
		if (spawned == null)
			spawned = new Transform[spawnPoints.Length];
		while (true)
		{
			for (int i = 0; i < spawnPoints.Length; i++)
			{
				if (spawned[i] == null || Vector3.Distance(spawned[i].position, spawnPoints[i].position) > freeRadius)
					spawned[i] = SpawnNewObject(spawnPoints[i]);
			}
			yield return new WaitForSeconds(interval);
		}
	}

	protected virtual Transform SpawnNewObject(Transform point)
	{
		int id;
		return SpawnNewObject(point, out id);
	}

	protected Transform SpawnNewObject(Transform point, out int id)
	{
		id = Random.Range(0, prefabs.Length);
		return Instantiate(prefabs[id], point.position, point.rotation);
	}
}
