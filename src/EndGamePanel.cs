/*
 * Shows the end-of-match popup for both mini-games. DisplayWin draws a weighted random prize, adds
 * it to the saved money and hides the lose label. DisplayLose hides the win label and prize box
 * and shows the thank-you button right away. After a win, that button appears only once PrizeBox
 * raises onBoxTapped, which OnEnable wires to OnCardOpened. The button then fades back to the room
 * (SceneActivityMap.MainMenu).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGamePanel : MonoBehaviour
{
    public PrizeBox prizeBox;
    public Button thxUBtn;
    public Image winLabel;
    public Image loseLabel;
    public Text info;
    private readonly List<int> _moneyBonus = new List<int>(20);

    void Start() {
        thxUBtn.onClick.AddListener(() => {
            Helper.TransitionFade(0.5f, (int)SceneActivityMap.MainMenu);
        });
    }

    public void DisplayWin() {
        // 13x 25000
        // 4x 50000
        // 2x 100000
        // 1x 200000
        for (int i = 0; i < 20; i++) {
            if (i < 13) {
                _moneyBonus.Add(25);
            } else if (i < 17) {
                _moneyBonus.Add(50);
            } else if (i < 19) {
                _moneyBonus.Add(100);
            } else {
                _moneyBonus.Add(200);
            }
        }
        int res = _moneyBonus[Random.Range(0, _moneyBonus.Count)];
        Data.CurrentSaveGameData.money += res;
        // A drawn 25 is shown as "Rp 25.000", while the saved money grows by 25.
        this.prizeBox.prizeLabel.text = "Rp " + res + ".000";
        this.loseLabel.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        Helper.InPopUp(this.GetComponent<CanvasGroup>());
    }

    public void DisplayLose() {
        this.winLabel.gameObject.SetActive(false);
        this.prizeBox.gameObject.SetActive(false);
        this.OnCardOpened();
        this.gameObject.SetActive(true);
        Helper.InPopUp(this.GetComponent<CanvasGroup>());
    }

    private void OnCardOpened() {
        this.thxUBtn.gameObject.SetActive(true);
        this.info.gameObject.SetActive(false);
    }

    /// <summary>
    /// DisplayWin activates the panel, which runs this subscription before the box can be tapped.
    /// </summary>
    private void OnEnable() {
        this.prizeBox.onBoxTapped += this.OnCardOpened;
    }

    private void OnDisable() {
        this.prizeBox.onBoxTapped -= this.OnCardOpened;
    }
}
