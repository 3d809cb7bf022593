/*
 * Keeps the card collection as one shared instance, loaded lazily from Resources or created empty
 * in memory when no asset exists. The static wrappers forward to that instance, so callers need no
 * reference. Cards are found by linear search of items, either by id or as the first in list order
 * not yet Success or Open. Fragment progress goes to CollectionItem.AddProgress and is then
 * broadcast through OnAddFragment, while purchases reach only cards flagged onlyBuy.
 */
using System;
using UnityEngine;

/// <summary>
/// Stores all collection cards
/// </summary>
public class Collection : ScriptableObject
{
    private const string CollectionPath = "Resources";
    private const string CollectionAssetName = "Collection";
    private const string CollectionAssetExtension = ".asset";
    /// <summary>
    /// Cached on the first Instance read; every static wrapper goes through it.
    /// </summary>
    private static Collection instance;

    public Sprite CloseSpite;
    public System.Collections.Generic.List<CollectionItem> items = new System.Collections.Generic.List<CollectionItem>();

    public static Collection Instance
    {
        get
        {
            if (instance == null)
            {
                // Loads an asset named Collection from a Resources folder; if none is found, a new
                // empty instance is created in memory and cached instead.
                instance = Resources.Load<Collection>(CollectionAssetName);
                if (instance == null)
                {
                    instance = CreateInstance<Collection>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Raised after progress is added, with the card that received it.
    /// </summary>
    public static event Action<CollectionItem> OnAddFragment;

    public static void AddFragmentNextCardStatic(int countFragment = 1)
    {
        if (Instance != null)
            Instance.AddFragmentNextCard(countFragment);
    }
    public static void AddFragmentStatic(string id, int countFragment = 1)
    {
        if (Instance != null)
            Instance.AddFragment(id, countFragment);
    }
    public static CollectionItem GetItemByIDStatic(string id)
    {
        if (Instance != null)
            return Instance.GetItemByID(id);
        return null;
    }
    public static CollectionItem GetNextItemNoSuccessStatic()
    {
        if (Instance != null)
            return Instance.GetNextItemNoSuccess();
        return null;
    }
    public static CollectionItem GetNextOnlyBuyItemNoSuccessStatic()
    {
        if (Instance != null)
            return Instance.GetNextOnlyBuyItemNoSuccess();
        return null;
    }
    public static void BuyItemStatic(string id)
    {
        if (Instance != null)
            Instance.BuyItem(id);
    }

    /// <summary>
    /// Search and add a fragment to the next active card.
    /// </summary>
    public void AddFragmentNextCard(int countFragment = 1)
    {
        // The lookup returns null when every card is finished or the list is empty; nothing is added then.
        CollectionItem NewDataItem = GetNextItemNoSuccess();
        if (NewDataItem == null) return;
        NewDataItem.AddProgress(countFragment);

        if (OnAddFragment != null) OnAddFragment(NewDataItem);
    }
    public void AddFragment(string id, int countFragment = 1)
    {
        GetItemByID(id).AddProgress(countFragment);

        if (OnAddFragment != null) OnAddFragment(GetItemByID(id));
    }
    /// <summary>
    /// Search for collectible item for its ID
    /// </summary>
    public CollectionItem GetItemByID(string id)
    {
        // Find returns the first match, so with duplicate ids the earliest card in the list wins;
        // a miss yields null after the warning.
        CollectionItem DataItem = items.Find(delegate (CollectionItem x)
        {
            return x.id == id;
        });

        if (DataItem == null)
            Debug.LogWarningFormat("[Collection] Collection item with the given id : [{0}] not found", id);

        return DataItem;
    }
    /// <summary>
    /// We get an item from the collection
    /// whose state is not Success or Open
    /// </summary>
    public CollectionItem GetNextItemNoSuccess()
    {
        // List order decides which card is next: with states Success, Open, then anything else,
        // the third card is returned.
        foreach (var data in items)
        {
            if (data.CurrentItemState != CollectionItemState.Success && data.CurrentItemState != CollectionItemState.Open)
                return data;
        }
        return null;
    }
    public CollectionItem GetNextOnlyBuyItemNoSuccess()
    {
        foreach (var data in items)
        {
            // Same scan, but cards without onlyBuy are skipped even when unfinished.
            if (data.CurrentItemState != CollectionItemState.Success && data.CurrentItemState != CollectionItemState.Open && data.onlyBuy)
                return data;
        }
        return null;
    }
    public void BuyItem(string id)
    {
        CollectionItem DataItem = items.Find(delegate (CollectionItem x)
        {
            return x.id == id;
        });

        // Unlike GetItemByID, a missing id ends the call here instead of returning null to the
        // caller.
        if (DataItem == null)
        {
            Debug.LogWarningFormat("[Collection] Collection item with the given id : [{0}] not found", id);
            return;
        }
        // Cards not flagged onlyBuy are left untouched, with no warning.
        if (DataItem.onlyBuy)
        {
            DataItem.BuyItem();
        }
    }
}
