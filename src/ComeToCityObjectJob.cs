/*
 * Completes the quest on this object or its parent when any registered trigger with a matching
 * goName relays its view event.
 */
using UnityEngine;

public class ComeToCityObjectJob: MonoBehaviour
{
	public string key_compareMessage = "UICinimaMessage";

	void OnEnable()
	{
		// Only triggers already enabled and listed at this moment get the listener.
		foreach (CityObjectMessageTrigger cmc in CityObjectMessageTrigger.listCinimas){
			if (cmc.goName == key_compareMessage){
				cmc.OnShowCinima.AddListener(OnShowCinima);
			}
		}
	}

	void OnDisable()
	{
		foreach (CityObjectMessageTrigger cmc in CityObjectMessageTrigger.listCinimas){
			if (cmc.goName == key_compareMessage){
				cmc.OnShowCinima.RemoveListener(OnShowCinima);
			}
		}
	}

	void OnShowCinima()
	{
		if (GetComponent<BaseQuest>())
			GetComponent<BaseQuest>().Completed(true);
		else
			GetComponentInParent<BaseQuest>().Completed(true);
	}
}
