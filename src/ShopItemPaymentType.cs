/// <summary>
/// The kinds of payment a shop item can be set to.
/// </summary>
public enum ShopItemPaymentType
{
	NONE,
	GOLD,
	INAPP,
	SHARING,
	VIDEOADS
}
