/*
 * Holds the label, image and button references for one SelectItemFromArray list entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBtn : MonoBehaviour{
    public Text                 label;
    public Image                img;
    public Button               btn;
}
