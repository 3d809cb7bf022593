/*
 * Completes the parent quest once any of five weapon inventory values differs from its Start
 * snapshot, then disables itself so completion fires only once.
 */
using UnityEngine;

public class QuestByWeapon : MonoBehaviour {

	private int ak;
	private int pist;
	private int knife;
	private int rpg;
	private int shotg;

	// Use this for initialization
	void Start () {

        ak = CharParameters.inst.InventarAk47;
        pist = CharParameters.inst.InventarDEgal;
        knife = CharParameters.inst.InventarKnife;
        rpg = CharParameters.inst.InventarRPG;
        shotg = CharParameters.inst.InventarShotgun;
        AchievementsManager.AddGold(100);
    }
	
	// Update is called once per frame
	void Update () {
		if (!enabled) {
			return;
		}

		// Any change, up or down, counts; a weapon dropped or spent triggers completion as readily
		// as one gained.
		if (ak != CharParameters.inst.InventarAk47
		    || pist != CharParameters.inst.InventarDEgal
		    || knife != CharParameters.inst.InventarKnife
		    || rpg != CharParameters.inst.InventarRPG
		    || shotg != CharParameters.inst.InventarShotgun) {
		
			GetComponentInParent<BaseQuest>().Completed(true);
			enabled = false;
		}
	}
}
