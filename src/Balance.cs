/*
 * Keeps the balance in a static field, loads it from PlayerPrefs key "balance" (1000 if absent),
 * then shows and saves it every 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Balance : MonoBehaviour {
    public static int balance = 1000;
    Text txt;
	// Use this for initialization
	void Start () {
        balance = PlayerPrefs.GetInt("balance", balance);
        txt = GetComponent<Text>();
        InvokeRepeating("Work", 0f, 0.5f);
	}
	void Work()
    {
        txt.text = string.Empty + balance;
        PlayerPrefs.SetInt("balance", balance);

    }
    
    
}
