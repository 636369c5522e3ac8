/*
 * Holds references for one gift slot: icon, count label, button and layout rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftItem : MonoBehaviour {
    public Image itemImg;
    public Text totalItemLbl;
    public Button btn;
    public RectTransform rectTransform;
}
