/*
 * Each frame, copies one inventory count from the shared CharParameters instance into this
 * object's Text component, and the type string picks which count.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurKnifeCount : MonoBehaviour {

	
	private Text txt;

	/// <summary>
	/// Must exactly match one of the strings checked in Update; any other value leaves the text as
	/// it was.
	/// </summary>
	public string type = "knife";

	void Update () {

		if (type == "knife"){

		// Concatenating with an empty string turns the number into text. The Text component is
		// fetched every frame, so the object must carry one.
		GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarKnife;

		} else if (type == "gun") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarPatronsPistol;

		} else if (type == "shotgun") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarPatronsShotgun;

		} else if (type == "ak47") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarPatronsVintovka;

		} else if (type == "rpg") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarPatronsRockets;

		} else if (type == "ammo_armor") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarArmor;

		} else if (type == "aid") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarAids;

		} else if (type == "energetic") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarEnergetics;

		} else if (type == "grenades") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarGrenades;

		} else if (type == "molotov") {

			GetComponent<Text>().text = string.Empty + CharParameters.inst.InventarMolotov;

		}
	}
}
