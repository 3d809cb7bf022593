/*
 * Each time this object is enabled, it sets the molotov stock to 20 and forces a save.
 */
using UnityEngine;

public class GiveMolotov : MonoBehaviour
{
    void OnEnable()
    {
        CharParameters.inst.InventarMolotov = 20;
        CharParameters.inst.ForceToSave();
    }
}
