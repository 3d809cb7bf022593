/*
 * Ends the current quest once this character's or car's health reaches zero, reporting
 * Completed(false) and then Completed(true), hiding its map marker and disabling itself so later
 * frames skip the check.
 */
using UnityEngine;

public class IsDieThenQuestComplete : MonoBehaviour
{

    private CharLife charLife;
    private CarLife carLife;
    private IndicateObjOnMap indicateObjOnMap;

    void Awake()
    {
        charLife = GetComponent<CharLife>();
        carLife = GetComponent<CarLife>();
        indicateObjOnMap = GetComponent<IndicateObjOnMap>();
        // Detaches from any parent at load, so the object no longer moves or is destroyed with it.
        transform.SetParent(null);
    }

    void Update()
    {
        if (charLife && charLife.CurrentHealth <= 0)
        {
            GTAQuestSystem.inst.CurrentQuest.Completed(false);

            if (indicateObjOnMap)
                indicateObjOnMap.enabled = false;
            enabled = false;
            GTAQuestSystem.inst.CurrentQuest.Completed(true);
        }
        if (carLife && carLife.CurrentHealth <= 0)
        {
            GTAQuestSystem.inst.CurrentQuest.Completed(false);
            if (indicateObjOnMap)
                indicateObjOnMap.enabled = false;
            enabled = false;
            GTAQuestSystem.inst.CurrentQuest.Completed(true);
        }
    }
}
