/*
 * Describes one shop item whose owned count is stored in PlayerPrefs under its id, capped by
 * maxCount when that is positive. InAppIDs holds store product identifiers for each platform.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem {
	public string id;
	public string name;
	public string description;
	public float cost;
	public ShopItemPaymentType paymentType;
	public InAppIDs inappIDs;
	public Sprite icon;
	public int maxCount;
	public int buyCount;

	public int CurrentCount
	{
		get
		{
			// The key is built from id, so items with the same id share one count, and the count
			// persists between sessions.
			return PlayerPrefs.GetInt ("ShopItemCount_" + id, 0);
		}
		private set
		{
			PlayerPrefs.SetInt ("ShopItemCount_" + id, value);
		}
	}
	
	/// <summary>
	/// Adds buyCount and clamps the result when a cap exists. With maxCount 3, a count of 2 and
	/// buyCount 5, the count becomes 3.
	/// </summary>
	public void AddCount()
	{
		CurrentCount += buyCount;
		
		if (maxCount > 0)
			CurrentCount = Mathf.Clamp (CurrentCount, 0, maxCount);
	}
	
	public void RemoveCount(int count)
	{
		// With no cap, the count isn't clamped and can go below zero.
		CurrentCount -= count;
		
		if (maxCount > 0)
			CurrentCount = Mathf.Clamp (CurrentCount, 0, maxCount);
	}
	
	public bool HasMaxCount
	{
		get
		{
			// A maxCount of zero or less means unlimited, so the item never reaches its cap.
			if (maxCount <= 0)
				return false;
			
			return CurrentCount >= maxCount;
		}
	}
}

[System.Serializable]
public class InAppIDs
{
	public string IOSItemID;
	public string IOSItemAppleID;
	public string IOSItemID_PRO;
	public string IOSItemAppleID_PRO;
	
	public string MacOSItemID;
	public string MacOSItemAppleID;
	public string MacOSItemID_PRO;
	public string MacOSItemAppleID_PRO;
	
	public string ID
	{
		get
		{
			return string.Empty;
		}
	}
	
	public string AppleID
	{
		get
		{
			return string.Empty;
		}
	}
}
