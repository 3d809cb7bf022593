/// <summary>
/// Holds NpcType, the NPC kinds that NpcAsset and EnemyItem select prefabs by.
/// </summary>
public class NpcTypes
{
	public enum NpcType
	{
		footPassangers,
		bandits
	}
}
