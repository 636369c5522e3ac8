/*
 * One shop row. It holds a quantity between 1 and 5, adjusted with minus and plus buttons, and
 * keeps the quantity label, the numeric total and the price label in sync. Init must be called
 * before any label update, because the price comes from the assigned ShopItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopListItem : MonoBehaviour {

    private const int _maxTotalItemToBuy = 5;
    private const int _minTotalItemToBuy = 1; 

    public Button buyBtn;
    public Button minBtn;
    public Button plusBtn;
    public Text totalLbl;
    public Text totalPriceLbl;
    public Text nameLbl;
    public Image img;

    [HideInInspector]
    public int totalItemToBuy = 1;
    [HideInInspector]
    public ShopItem shopItem;
    [HideInInspector]
    public int totalPrice;
    public RectTransform rectTransform;

    public void Init(ShopItem item) {
        nameLbl.text = item.name;
        shopItem = item;
        updateTotalLabelPrice();
        img.sprite = Resources.Load<Sprite>("items/" + item.spriteName);
    }

    private void Start() {
        minBtn.onClick.AddListener(() => { ClickMin(); });
        plusBtn.onClick.AddListener(() => { ClickPlus(); });
    }

    private void ClickMin() {
        if(totalItemToBuy > _minTotalItemToBuy)
        {
            totalItemToBuy -= 1;
            updateTotalLabelPrice();
        }
    }

    private void ClickPlus() {
        if(totalItemToBuy < _maxTotalItemToBuy)
        {
            totalItemToBuy += 1;
            updateTotalLabelPrice();
        }
    }

    private void updateTotalLabelPrice() {
        totalLbl.text = totalItemToBuy.ToString();
        totalPrice = totalItemToBuy * shopItem.price;
        // Example: price 15 with quantity 2 gives totalPrice 30 and the label "Rp 30.000".
        totalPriceLbl.text = "Rp " + totalPrice + ".000";
    }
        
}
