/*
 * Looks up NPC prefabs in the "NpcAsset" Resources asset, loaded on first use. If the asset is
 * absent, an empty one is made, so every lookup returns null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The NPC prefabs, loaded from the "NpcAsset" asset in Resources.
/// </summary>
public class NpcAsset : ScriptableObject
{
	[Serializable]
	public class NpcItem
	{
		public string keyName;
		public NpcTypes.NpcType npcType;
		public Transform prefab;
	}

	private static NpcAsset instance;

	public List<NpcItem> npcs = new List<NpcItem>();

	public static NpcAsset Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load<NpcAsset>("NpcAsset");
				if (instance == null)
				{
					instance = ScriptableObject.CreateInstance<NpcAsset>();
				}
			}
			return instance;
		}
	}

	public Transform GetRandomNpc(NpcTypes.NpcType npcType)
	{
		List<NpcItem> items = npcs.FindAll(x => x.npcType == npcType);
		if (items.Count == 0)
			return null;
		// Integer Random.Range excludes the upper bound, so each matching item is picked with
		// equal chance.
		return items[UnityEngine.Random.Range(0, items.Count)].prefab;
	}

	public Transform GetExactNpc(string keyName)
	{
		// If keys repeat, the first item with the key wins.
		NpcItem item = npcs.Find(x => x.keyName == keyName);
		return item != null ? item.prefab : null;
	}
}
