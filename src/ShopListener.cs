/*
 * While the component is enabled, it keeps OnBuySuccess subscribed to Shop's static purchase
 * event. It unsubscribes on disable and again on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ShopListener : MonoBehaviour
{
	static Dictionary<string, int> coinPacks;

	protected virtual void OnEnable()
	{
		Shop.onBuySuccess += OnBuySuccess;
	}

	protected virtual void OnDisable()
	{
		Shop.onBuySuccess -= OnBuySuccess;
	}
	
	/// <summary>
	/// Removing a handler that is already gone does nothing, so this second unsubscribe is
	/// harmless.
	/// </summary>
	protected virtual void OnDestroy()
	{
		Shop.onBuySuccess -= OnBuySuccess;
	}
}
