/*
 * A collection card whose state lives in PlayerPrefs under keys built from id, so items with the
 * same id share progress.
 */
using System;
using UnityEngine;

/// <summary>
/// A collection card. Fragments and the bought flag are kept in PlayerPrefs, keyed by id.
/// </summary>
[Serializable]
public class CollectionItem
{
	public string id;
	public string name;
	public Sprite icon;
	public bool onlyBuy;
	public int maxProgress = 1;

	public int CurrentProgress
	{
		get { return PlayerPrefs.GetInt("CollectionProgress_" + id, 0); }
		private set { PlayerPrefs.SetInt("CollectionProgress_" + id, value); }
	}

	public CollectionItemState CurrentItemState
	{
		get
		{
			// Bought wins over all else: a bought card is Open even with no fragments.
			if (PlayerPrefs.GetInt("CollectionBought_" + id, 0) == 1)
				return CollectionItemState.Open;
			if (CurrentProgress >= maxProgress)
				return CollectionItemState.Success;
			return CurrentProgress > 0 ? CollectionItemState.Progress : CollectionItemState.Close;
		}
	}

	public void AddProgress(int count)
	{
		// Capped at maxProgress: with maxProgress 5 and progress 4, AddProgress(3) stores 5.
		CurrentProgress = Mathf.Min(CurrentProgress + count, maxProgress);
	}

	public void BuyItem()
	{
		PlayerPrefs.SetInt("CollectionBought_" + id, 1);
	}
}
