/*
 * At Start, creates one GiftItem per shop item, sets its picture and disables its button.
 * InitItems then writes each count from the save's inventoryCount at the same index, so that array
 * needs an entry for every shop item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour {
    public Transform itemsParent;
    public Button backBtn;
    private List<GiftItem> _items = new List<GiftItem>();

    private void OnEnable() {
        backBtn.onClick.AddListener(
            ()=>Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>())
        );
    }

    private void OnDisable() {
        backBtn.onClick.RemoveAllListeners();
    }

    private void Start() {
        int maxLoop = Constant.shopItems.Length;
        for (int i = 0; i < maxLoop; i++) {
            _items.Add(Instantiate(Resources.Load<GiftItem>("prefab/GiftItem")));
            _items[i].gameObject.transform.SetParent(itemsParent, false);
            _items[i].itemImg.sprite = Resources.Load<Sprite>("items/"+Constant.shopItems[i].spriteName);
            // Items are laid out five to a row, 128 apart; for example, item 6 goes to x 172 on
            // the second row, at y -180.
            if(i<5)_items[i].rectTransform.anchoredPosition = new Vector2(44 + (i*128), -22f);
            else _items[i].rectTransform.anchoredPosition = new Vector2(44 + ((i-5)*128), -180f);
            _items[i].btn.interactable = false;
        }
        InitItems();
    }

    private void InitItems() {
        int numOfItems = _items.Count;
        for (int i = 0; i < numOfItems; i++) {
            _items[i].totalItemLbl.text = Data.CurrentSaveGameData.inventoryCount[i].ToString();
        }
    }
}
