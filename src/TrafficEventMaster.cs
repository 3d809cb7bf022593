/*
 * A lazily made single instance that only holds the OnCarSpawned callback, which stays null until
 * something assigns it.
 */
using System;

public class TrafficEventMaster
{
	private static TrafficEventMaster instance;

	public Action<CarLife> OnCarSpawned;

	public static TrafficEventMaster Instance
	{
		get
		{
			if (instance == null)
				instance = new TrafficEventMaster();
			return instance;
		}
	}
}
