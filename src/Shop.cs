/*
 * Holds the shop catalogue, which is loaded once from the "Shop" asset in Resources, and runs
 * purchases. BuyItem checks the item's cap and payment type, then either takes gold at once or
 * defers payment to a share or a rewarded video. A shared pay step adds the item's count and
 * raises the static onBuySuccess event before the caller's callback. RestorePurchase looks items
 * up by their in-app ID and raises the same static event.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class Shop : ScriptableObject
{
	private const string ShopPath = "Resources";
	private const string ShopAssetName = "Shop";
	private const string ShopAssetExtension = ".asset";
	
	private static Shop instance;
	
	public List<ShopItem> items = new List<ShopItem>();
	
	public static Shop Instance
	{
		get
		{
			if (instance == null)
			{
				// If the asset is missing, an empty shop is created in memory, so Instance never
				// returns null.
				instance = Resources.Load<Shop>(ShopAssetName);
				if (instance == null)
				{
					instance = ScriptableObject.CreateInstance<Shop>();
				}
			}
			
			return instance;
		}
	}

	public bool useShop = false;
	public bool useAds = false;
	public bool useInApps = false;
	public bool useGold = false;
	public bool useSharing = false;

	public delegate void BuySuccessDelegate(ShopItem item);
	
	/// <summary>
	/// This event is static, so listeners hear about purchases and restores from any Shop instance.
	/// </summary>
	public static event BuySuccessDelegate onBuySuccess;
	
	public delegate void BuyFailureDelegate();
	
	public event Action<ShopItem> RestoreItemComplete;
	
	/// <summary>
	/// GOLD pays from gold at once; SHARING pays on a completed share, VIDEOADS on the video's
	/// reward. A full capped item, too little gold or another payment type fails.
	/// </summary>
	public void BuyItem(ShopItem item, BuySuccessDelegate onSuccess, BuyFailureDelegate onFailure)
	{
		bool paid = false;
		// The paid flag lets pay run only once per purchase, even when both the Facebook and the
		// Twitter callback report success. Each payment adds the count, then notifies the static
		// listeners, then the caller.
		Action pay = () =>
		{
			if (paid) return;
			paid = true;
			item.AddCount();
			if (onBuySuccess != null) onBuySuccess(item);
			if (onSuccess != null) onSuccess(item);
		};
		if (!item.HasMaxCount && item.paymentType == ShopItemPaymentType.GOLD && AchievementsManager.CurrentGold >= item.cost)
		{
			AchievementsManager.RemoveGold((int)item.cost);
			pay();
		}
		else if (!item.HasMaxCount && item.paymentType == ShopItemPaymentType.SHARING)
			SharingUI.Instance.Show("Share with friends", string.Empty, string.Empty, string.Format("I play this cool game. {0} #mobilegames ", AppInfo.Instance.AppUrl), result => { if (!result.Cancelled) pay(); }, success => { if (success) pay(); });
		else if (!item.HasMaxCount && item.paymentType == ShopItemPaymentType.VIDEOADS)
			AdsManager.Instance.ShowRewardedVideo(pay);
		else if (onFailure != null)
			onFailure();
	}
	
	public ShopItem GetItemByID(string id)
	{
		// Returns the first item with that id. It logs a warning and returns null when none match.
		ShopItem item = items.Find (x => x.id == id);
		if (item == null)
			Debug.LogWarningFormat ("[Shop] Shop item with the given id : [{0}] not found", id);
		return item;
	}
	
	public void RestorePurchase(string id)
	{
		// Each call adds one buyCount and notifies the static listeners before
		// RestoreItemComplete.
		ShopItem item = GetItemByInappId (id);
		item.AddCount ();
		if (onBuySuccess != null)
			onBuySuccess (item);		
		if (RestoreItemComplete != null)
			RestoreItemComplete (item);
	}
	
	public ShopItem GetItemByInappId(string id)
	{
		return items.Find(x => x.inappIDs.ID == id);
	}
}
