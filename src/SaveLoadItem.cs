/*
 * Displays one save slot: Init hides the new-save label, then fills and shows the character name,
 * date and description texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveLoadItem : MonoBehaviour
{
    public Text charName;
    public Text dateLabel;
    public Text description;
    public Text newSave;
    public RectTransform rectTransform;
    public Button btn;
    
    public void Init(string charName, string date, string description)
    {
        newSave.gameObject.SetActive(false);
        // The this. prefix is needed because the parameters share the field names.
        this.charName.text = charName;
        this.dateLabel.text = date;
        this.description.text = description;
        this.charName.gameObject.SetActive(true);
        this.dateLabel.gameObject.SetActive(true);
        this.description.gameObject.SetActive(true);
    }
}
