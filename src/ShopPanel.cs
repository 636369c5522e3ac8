/*
 * Builds the shop list from Constant.shopItems at start, creating one ShopListItem row per entry.
 * Each row's buy button opens the shared ShopBuyDialog with that row's index, and the dialog later
 * uses the same index for the inventory slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPanel : MonoBehaviour {

    public ShopListItem shopListItemPrefab;
    public Transform shopListContainer;
    public ShopBuyDialog buyDialog;
    
    private List<ShopListItem> shopListItems = new List<ShopListItem>();

    private void Start() {
        int totalShopItem = Constant.shopItems.Length;

        for (int i = 0; i < totalShopItem; i++)
        {
            shopListItems.Add(Instantiate(shopListItemPrefab));
            shopListItems[i].transform.SetParent(shopListContainer.transform, false);
            // Rows are stacked 155 units apart from a 10-unit top margin; for example, row 2 sits
            // at y = -320.
            shopListItems[i].rectTransform.anchoredPosition = new Vector2(0, -10-155*i);
            shopListItems[i].Init(Constant.shopItems[i]);

            // A per-iteration copy gives each closure its own index instead of the shared loop
            // variable.
            int locI = i;
            shopListItems[i].buyBtn.onClick.AddListener(() =>
            {
                BuyItem(locI);
            });
        }
    }

    private void BuyItem(int index) {
        // Money that exactly equals the total is enough to open the dialog.
        if(Data.CurrentSaveGameData.money >= shopListItems[index].totalPrice)
        {
            buyDialog.SetMsg(shopListItems[index], index);
            Helper.InPopUp(buyDialog.canvasGroup);
        }
    }
}
