/*
 * Confirms a purchase prepared by ShopListItem and ShopPanel. SetMsg must run first, since it
 * stores the quantity, the item and the inventory slot that the buy handler reads. The button
 * listeners are added on enable and removed on disable, so each time the dialog is shown it holds
 * exactly one handler per button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuyDialog : MonoBehaviour {

    public Button cancelBtn;
    public Button buyBtn;
    public Text msg;
    public CanvasGroup canvasGroup;
    public HUD hud;
    public ConfirmPanel confirmPanel;

    private int _totalBoughtItem;
    private ShopItem _boughtShopItem;
    private int _shopItemIdx;

    private void OnEnable()
    {
        cancelBtn.onClick.AddListener(()=>
        {
            Helper.OutPopUp(canvasGroup);
        });

        buyBtn.onClick.AddListener(()=>
        {
            // Adds the chosen quantity to the inventory slot at the shop index, then charges the
            // total. Example: 3 items at price 20 calls AddMoney(-60).
            Data.CurrentSaveGameData.inventoryCount[_shopItemIdx] += _totalBoughtItem;
            hud.AddMoney(-(_totalBoughtItem * _boughtShopItem.price));
            Helper.OutPopUp(canvasGroup).setOnComplete(()=>
            {
                confirmPanel.ShowConfirm("Thank You.\nPurchase has been made",null);
                // Deactivating here triggers OnDisable, which clears both button listeners until
                // the next enable.
                gameObject.SetActive(false);
                AudioManager.instance.PlaySfx(AudioManager.SFXOLShop);
            });
        });
    }

    private void OnDisable()
    {
        buyBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The message reuses the row's already formatted labels, so the quantity and price shown match
    /// what the row displays.
    /// </summary>
    public void SetMsg(ShopListItem shopListItem, int index) {
        msg.text = "Do you want to buy " + shopListItem.totalLbl.text 
                   + " of " + shopListItem.shopItem.name
                   + " for " + shopListItem.totalPriceLbl.text + " ?";
        _totalBoughtItem = shopListItem.totalItemToBuy;
        _boughtShopItem = shopListItem.shopItem;
        _shopItemIdx = index;
    }
}
