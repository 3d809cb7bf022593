/*
 * Fills one shop row from a ShopItem, showing the icon, localized name, payment sprite and cost
 * label, and sends buy clicks to ShopUI for the item from the last Setup call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemButton : MonoBehaviour {
	
	public Image icon;
	public Text itemName;
	public Text costText;
	public Image payTypeImage;
	public Button buyButton;
	public Text buyText;
	
	ShopItem item;
	
	public Sprite gold;
	public Sprite ads;
	public Sprite inapp;
	public Sprite share;
	
	public void Setup(ShopItem item)
	{
		this.item = item;
		icon.sprite = item.icon;
		itemName.text = XLocalization.Get (item.name);
		
		// Capped items keep their row but lose the buy button.
		buyButton.gameObject.SetActive(!item.HasMaxCount);

		// Any other payment type keeps the previous sprite and cost text.
		switch (item.paymentType)
		{
		case ShopItemPaymentType.GOLD:
			payTypeImage.sprite = gold;
			costText.text = item.cost.ToString();
			break;
		case ShopItemPaymentType.SHARING:
			payTypeImage.sprite = share;
			costText.text = XLocalization.Get("Share");
			break;
		case ShopItemPaymentType.VIDEOADS:
			payTypeImage.sprite = ads;
			costText.text = XLocalization.Get("Watch ADS");
			break;
		}
	}
	
	public void BuyItem()
	{
        ShopUI.Instance.BuyItem (item);
    }
}
