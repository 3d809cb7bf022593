/*
 * Maps weapon IDs to the player's stored counts in CharParameters. It picks the next owned weapon
 * in WeaponAsset order, adds ammo, and hands out ammo from stock. Weapon instances come from
 * WeaponAsset.Instance. Characters with an AIChar component bypass the stock and always get the
 * full amount they request.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public Weapon NextWeapon(Weapon.WeaponID currentWeaponID)
    {
        // The enum value plus one is used as the list index and wraps around; with 7 weapons,
        // value 6 goes to index 0.
        Weapon.WeaponID nextWeaponID = WeaponAsset.Instance.weapons[((int)currentWeaponID + 1) % WeaponAsset.Instance.weapons.Count].weaponID;
        if (!IsWeaponOwned(nextWeaponID))
        {
            // An unowned entry is skipped by recursing from its ID, so the search ends at the
            // first owned weapon after the current one.
            return NextWeapon(nextWeaponID);
        }
        else
        {
            return WeaponAsset.Instance.GetWeapon(nextWeaponID);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void AddBullets(Weapon.WeaponID weaponID, int amount)
    {
        // IDs without a case here, such as knife or noWeapon, add nothing.
        switch (weaponID)
        {
            case Weapon.WeaponID.pistol:
                CharParameters.inst.InventarPatronsPistol += amount;
                break;
            case Weapon.WeaponID.automatic:
                CharParameters.inst.InventarPatronsVintovka += amount;
                break;
            case Weapon.WeaponID.shotgun:
                CharParameters.inst.InventarPatronsShotgun += amount;
                break;
            case Weapon.WeaponID.rocketgun:
                CharParameters.inst.InventarPatronsRockets += amount;
                break;
            case Weapon.WeaponID.molotov:
                CharParameters.inst.InventarMolotov += amount;
                break;
        }
    }

    /// <summary>
    /// Takes up to amountNeeded from the stock. Example: 3 pistol rounds held and 8 needed returns 3.
    /// </summary>
    public int TakeBullets(Weapon.WeaponID weaponID, int amountNeeded)
    {
        // For the player, IDs without a case, such as knife, fall through and also return
        // amountNeeded.
        if (GetComponent<AIChar>() == null)
        {
            switch (weaponID)
            {
                case Weapon.WeaponID.pistol:
                    return Take(ref CharParameters.inst.InventarPatronsPistol, amountNeeded);
                case Weapon.WeaponID.automatic:
                    return Take(ref CharParameters.inst.InventarPatronsVintovka, amountNeeded);
                case Weapon.WeaponID.shotgun:
                    return Take(ref CharParameters.inst.InventarPatronsShotgun, amountNeeded);
                case Weapon.WeaponID.rocketgun:
                    return Take(ref CharParameters.inst.InventarPatronsRockets, amountNeeded);
                case Weapon.WeaponID.molotov:
                    return Take(ref CharParameters.inst.InventarMolotov, amountNeeded);
            }
        }
        return amountNeeded;
    }

    /// <summary>
    /// Removes what is available and reports it; with stock 10 and need 8, it returns 8 and leaves
    /// 2.
    /// </summary>
    static int Take(ref int stock, int amountNeeded)
    {
        int taken = Mathf.Min(stock, amountNeeded);
        stock -= taken;
        return taken;
    }

    public Weapon GiveWeapon(Weapon.WeaponID weaponID)
    {
        return WeaponAsset.Instance.GetWeapon(weaponID);
    }

    /// <summary>
    /// A weapon counts as owned when its flag equals 1, and molotovs count while any remain in
    /// stock.
    /// </summary>
    bool IsWeaponOwned(Weapon.WeaponID weaponID)
    {
        switch (weaponID)
        {
            case Weapon.WeaponID.noWeapon:
                return true;
            case Weapon.WeaponID.knife:
                return CharParameters.inst.InventarKnife == 1;
            case Weapon.WeaponID.pistol:
                return CharParameters.inst.InventarDEgal == 1;
            case Weapon.WeaponID.automatic:
                return CharParameters.inst.InventarAk47 == 1;
            case Weapon.WeaponID.shotgun:
                return CharParameters.inst.InventarShotgun == 1;
            case Weapon.WeaponID.rocketgun:
                return CharParameters.inst.InventarRPG == 1;
            case Weapon.WeaponID.molotov:
                return CharParameters.inst.InventarMolotov > 0;
        }
        return false;
    }
}
