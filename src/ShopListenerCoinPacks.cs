using System.Collections.Generic;

/// <summary>
/// Coin packs: the gold each shop item id adds when it is bought.
/// </summary>
public partial class ShopListener
{
	static ShopListener()
	{
		coinPacks = new Dictionary<string, int>
		{
			{ "coins_small", 1000 },
			{ "coins_medium", 5000 },
		};
	}

	protected virtual void OnBuySuccess(ShopItem item)
	{
		int gold;
		if (coinPacks.TryGetValue(item.id, out gold))
			AchievementsManager.AddGold(gold);
	}
}
