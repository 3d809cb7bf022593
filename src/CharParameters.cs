/*
 * Holds the player's inventory counts as int fields. They are loaded from PlayerPrefs in Awake and
 * written back by ForceToSave, each under a key equal to its field name. Money is a view over
 * AchievementsManager's gold. The last instance to wake is published as inst.
 */
using UnityEngine;

public class CharParameters : MonoBehaviour
{
	public static CharParameters inst;

	public int InventarKnife;
	public int InventarDEgal;
	public int InventarAk47;
	public int InventarShotgun;
	public int InventarRPG;
	public int InventarPatronsPistol;
	public int InventarPatronsVintovka;
	public int InventarPatronsShotgun;
	public int InventarPatronsRockets;
	public int InventarMolotov;
	public int InventarGrenades;
	public int InventarArmor;
	public int InventarAids;
	public int InventarEnergetics;

	public int Money
	{
		get { return AchievementsManager.CurrentGold; }
		// Setting Money adds the difference: with 50 gold, Money = 80 calls AddGold(30), and Money
		// = 20 calls AddGold(-30).
		set { AchievementsManager.AddGold(value - AchievementsManager.CurrentGold); }
	}

	void Awake()
	{
		inst = this;
		// On load, a field's inspector value stays as the default when its key is absent.
		Sync(false);
	}

	public void ForceToSave()
	{
		Sync(true);
		// PlayerPrefs.Save writes to disk now rather than waiting for a normal quit.
		PlayerPrefs.Save();
	}

	void Sync(bool save)
	{
		Sync(ref InventarKnife, "InventarKnife", save);
		Sync(ref InventarDEgal, "InventarDEgal", save);
		Sync(ref InventarAk47, "InventarAk47", save);
		Sync(ref InventarShotgun, "InventarShotgun", save);
		Sync(ref InventarRPG, "InventarRPG", save);
		Sync(ref InventarPatronsPistol, "InventarPatronsPistol", save);
		Sync(ref InventarPatronsVintovka, "InventarPatronsVintovka", save);
		Sync(ref InventarPatronsShotgun, "InventarPatronsShotgun", save);
		Sync(ref InventarPatronsRockets, "InventarPatronsRockets", save);
		Sync(ref InventarMolotov, "InventarMolotov", save);
		Sync(ref InventarGrenades, "InventarGrenades", save);
		Sync(ref InventarArmor, "InventarArmor", save);
		Sync(ref InventarAids, "InventarAids", save);
		Sync(ref InventarEnergetics, "InventarEnergetics", save);
	}

	/// <summary>
	/// One helper serves both directions, so load and save share a single key list in Sync(bool)
	/// and cannot drift apart.
	/// </summary>
	static void Sync(ref int value, string key, bool save)
	{
		if (save)
			PlayerPrefs.SetInt(key, value);
		else
			value = PlayerPrefs.GetInt(key, value);
	}
}
