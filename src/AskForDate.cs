/*
 * Holds the yes and no buttons of the date question and writes its prompt with the heroine's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskForDate : MonoBehaviour
{
    public Button yesBtn;
    public Button noBtn;
    public Text askLabel;

    public void InitText(string charName)
    {
        askLabel.text = "Do you want to ask\n" + charName + "\nfor a date?";
    }
}
