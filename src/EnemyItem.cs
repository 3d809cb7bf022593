using System;

/// <summary>
/// A group of enemies for KillEnemiesJob: count of a random NPC of npcType, or of the NPC keyName.
/// </summary>
[Serializable]
public class EnemyItem
{
	public int count;
	public bool isRandom;
	public NpcTypes.NpcType npcType;
	public string keyName;
}
