/*
 * Runs the shop panel as one shared instance: Show returns early unless Shop.Instance.useShop is
 * set, otherwise reuses a scene copy or instantiates the "ShopUI" prefab, brings its canvas to the
 * front, rebuilds the item buttons and sets AppInfo.Instance.Pause. Purchases go to Shop with
 * success and failure callbacks, restores arrive through RestoreItemComplete while the panel is
 * enabled, and both kinds of success refresh the gold and buttons with a sound and a notification.
 * Escape or Close unregisters the canvas and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopUI : MonoBehaviour
{
    private const string PREFAB_NAME = "ShopUI";

    public RectTransform itemsContainer;

    public Text currentGold;
    public Button restoreButton;

    private static ShopUI instance;
    public static ShopUI Instance
    {
        get { return instance; }
    }

    public ShopItemButton shopItemButtonPrefab;
    public AudioClip success;
    public AudioClip error;

    private Canvas canvas;

    private void Awake()
    {
        // Cached in Awake, which Unity runs during Instantiate for an active object, so Show can
        // use instance.canvas right after creating it.
        canvas = GetComponent<Canvas>();
    }

    private void Start()
    {
        // The restore button is shown only when in-app purchases are enabled.
        restoreButton.gameObject.SetActive(Shop.Instance.useInApps);
    }

    private void OnEnable()
    {
        Shop.Instance.RestoreItemComplete += RestoreComplete;
    }

    private void OnDisable()
    {
        Shop.Instance.RestoreItemComplete -= RestoreComplete;
    }

    private void OnDestroy()
    {
        // Unsubscribing again after OnDisable does nothing harmful, since removing a handler that
        // is not attached has no effect.
        Shop.Instance.RestoreItemComplete -= RestoreComplete;
    }


    public void RestorePurchases()
    {
    }

    private void RestoreComplete(ShopItem _item)
    {
        SoundPlayer.Instance.Play(success);
        UpdateShopUI();
        UINotification.ShowNotification(_item.icon, XLocalization.Get("Restore complete") + "\n" + XLocalization.Get(_item.name),0,true,null,UINotificationParameters.TopSmall);
    }

    public static void Show()
    {
        if (!Shop.Instance.useShop)
            return;

        // A destroyed panel compares equal to null in Unity, so after Close the next Show finds or
        // creates a fresh one.
        if (instance == null)
        {
            var obj = FindObjectOfType<ShopUI>();
            if (obj != null)
                instance = obj;
            else
            {
                var prefab = Resources.Load<ShopUI>(PREFAB_NAME);
                instance = GameObject.Instantiate(prefab);
            }

        }
        UIManager.SetToFront(instance.canvas);
        instance.UpdateShopUI();

        AppInfo.Instance.Pause = true;
    }

    public void Close()
    {
        UIManager.Remove(canvas);
        Destroy(gameObject);
    }

    public void BuyItem(ShopItem item)
    {
        Shop.Instance.BuyItem(item, BuyItemComplete, BuyItemFailure);
    }

    private void BuyItemComplete(ShopItem item)
    {
        SoundPlayer.Instance.Play(success);
        UpdateShopUI();
        UINotification.ShowNotification(item.icon, XLocalization.Get("The item was bought") + "\n" + XLocalization.Get(item.name),0,true,null,UINotificationParameters.TopSmall);
    }

    private void BuyItemFailure()
    {
        SoundPlayer.Instance.Play(error);
    }

    void UpdateShopUI()
    {
        currentGold.text = AchievementsManager.CurrentGold.ToString();

        //Удаляем старые кнопки товаров
        ShopItemButton[] itemButtons = itemsContainer.GetComponentsInChildren<ShopItemButton>();
        // Collected before new buttons are added, so only the old ones are destroyed; Destroy
        // takes effect at the end of the frame.
        if (itemButtons.Length > 0)
        {
            for (int i = 0; i < itemButtons.Length; i++)
            {
                Destroy(itemButtons[i].gameObject);
            }
        }

        if (Shop.Instance.items.Count > 0)
        {
            for (int i = 0; i < Shop.Instance.items.Count; i++)
            {
                
                ShopItem item = Shop.Instance.items[i];


                // Skips items whose payment type is switched off, for example a GOLD item while
                // useGold is false.
                if (!CheckUseItem(item))
                    continue;

                ShopItemButton shopItemButton = Instantiate(shopItemButtonPrefab);
                shopItemButton.transform.SetParent(itemsContainer);
                // SetParent keeps the world scale by default, so the local scale is set back to
                // one inside the container.
                shopItemButton.transform.localScale = Vector3.one;
                shopItemButton.Setup(item);                
            }
        }
    }

    private void Update()
    {
        // Escape acts only while this canvas is UIManager's top window.
        if (UIManager.isTopWindow(canvas) && Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
            return;
        }
    }

    private bool CheckUseItem(ShopItem item)
    {
        // NONE and any unlisted payment type are never shown.
        if (item.paymentType == ShopItemPaymentType.NONE)
            return false;
        if (item.paymentType == ShopItemPaymentType.GOLD)
            return Shop.Instance.useGold ;
        if (item.paymentType == ShopItemPaymentType.SHARING)
            return Shop.Instance.useSharing;
        else if (item.paymentType == ShopItemPaymentType.VIDEOADS)
            return Shop.Instance.useAds;
        else 
            return false;
    }

    
}
