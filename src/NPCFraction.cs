/// <summary>
/// The sides an NPC can belong to: player, citizens, bandits, police.
/// </summary>
public enum NPCFraction
{
	player,
	citizens,
	bandits,
	police
}
