using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapon prefabs, loaded from the "WeaponAsset" asset in Resources; the list index is the
/// WeaponID.
/// </summary>
public class WeaponAsset : ScriptableObject
{
	private static WeaponAsset instance;

	public List<Weapon> weapons = new List<Weapon>();

	public static WeaponAsset Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load<WeaponAsset>("WeaponAsset");
				if (instance == null)
				{
					instance = ScriptableObject.CreateInstance<WeaponAsset>();
				}
			}
			return instance;
		}
	}

	public Weapon GetWeapon(Weapon.WeaponID weaponID)
	{
		return weapons.Find(x => x.weaponID == weaponID);
	}
}
