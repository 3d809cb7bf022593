using UnityEngine;

public class CloseMagazeBtn : MonoBehaviour {

	public Transform magaz;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only hides the panel; it stays in the scene and can be reactivated.
	/// </summary>
	public void ClickBtn(){

		magaz.gameObject.SetActive (false);

	}

}
