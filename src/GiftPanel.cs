/*
 * Builds a horizontal row of gift slots, one for each inventory entry with a positive count. The
 * inventory index doubles as the shop item index for the sprite and for the value raised through
 * onBtnClick. The container is then widened to fit the row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MonoBehaviour {

    public Transform container;
    public RectTransform containerRectTrans;
    public int itemPosY;
    public int itemPosX;
    public int itemWidth;

    private List<GiftItem> _giftItems = new List<GiftItem>();

    public event System.Action<int> onBtnClick;

    public void SetGiftItems(int[] inventoryIdxItemCount) {
        // j counts placed slots so positions stay packed while i keeps the shop item index; the
        // two differ once a zero count is skipped.
        int j = 0;
        for(int i = 0; i < inventoryIdxItemCount.Length; i++) {
            if(inventoryIdxItemCount[i] > 0) {
                
                // x = itemWidth * j + itemPosX, so width 120 and offset 20 put the third slot at
                // 260.
                _giftItems.Add(Instantiate(Resources.Load<GiftItem>("prefab/GiftItem"), new Vector2(itemWidth * j + itemPosX, itemPosY), Quaternion.identity));
                _giftItems[j].transform.SetParent(container, false);

                _giftItems[j].totalItemLbl.text = inventoryIdxItemCount[i].ToString();
                _giftItems[j].itemImg.sprite = Resources.Load<Sprite>("items/" + Constant.shopItems[i].spriteName);

                // Copies i so each listener keeps its own index instead of the loop's shared
                // variable.
                int shopItemIdx = i;

                _giftItems[j].btn.onClick.AddListener(() => {
                    if (onBtnClick != null) {
                        onBtnClick(shopItemIdx);
                    }
                });

                j++;
            }
        }

        float containerWidth = 0;
        if(_giftItems.Count > 0) {
            // Width uses the first slot's rect width, not itemWidth; with no items it stays 0.
            containerWidth = (_giftItems.Count * _giftItems[0].rectTransform.sizeDelta.x) + itemPosX;
        }
        containerRectTrans.sizeDelta = new Vector2(containerWidth, containerRectTrans.sizeDelta.y);
    }

    public bool IsAnyInventory() {
        // Checks the save data's counts directly rather than the built slots.
        for(int i = 0; i < Data.CurrentSaveGameData.inventoryCount.Length; i++) {
            if(Data.CurrentSaveGameData.inventoryCount[i] > 0) {
                return true;
            }
        }

        return false;
    } 

}
