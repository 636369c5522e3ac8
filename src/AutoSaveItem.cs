/*
 * Fills a save entry's labels with the save's character name and its in-game date text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSaveItem : MonoBehaviour {
    public Text userName, dateLabel;
    public Button btn;

    public void Init(SaveGameData saveGameData) {
        userName.text = saveGameData.character.name;
        dateLabel.text = saveGameData.inGameDate.GetStringVersion();
    }
}
