/*
 * Offers a practice choice and, when allowed, a perform choice. Practice adds the given stat to
 * the save's player stat and takes expenseMoney through the HUD, and perform adds money. Either
 * choice hides the buttons and starts a timed progress message, and FixedUpdate then appends dots
 * and finally turns the practice button into a Next button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelingStatBox : MonoBehaviour {
    public Button skipBtn;
    public Button practiceBtn;
    public Button performBtn;
    public Text practiceText;
    public Text performText;
    public Text msg;
    public HUD hud;
    private const int _counterStep = 10;
    private int _counter;
    private int _step;
    private const int _maxCounter = 4;
    private bool _isDoing;
    private string doingMsg;
    /// <summary>
    /// Money changes go to the hud parameter, not to the hud field. Perform is offered only when
    /// minPerformStat is below statToPerform.
    /// </summary>
    public void Init(HUD hud, PlayerStat plyerStat, string practiceText, string performText, string practicingText, string performingText, int expenseMoney=0, int additionMoney=0, int statToPerform=0, int minPerformStat=0) {
        hud.gameObject.SetActive(true);
        this.practiceText.text = practiceText;
        skipBtn.onClick.AddListener(()=>Helper.TransitionPixel(1));
        practiceBtn.onClick.AddListener(()=>{
            Data.CurrentSaveGameData.playerStat.Add(plyerStat);
            hud.AddMoney(-expenseMoney);
            Doing(practicingText);
            Hide();
        });
        if (minPerformStat < statToPerform) {
            this.performText.text = performText;
            performBtn.onClick.AddListener(()=>{
                hud.AddMoney(additionMoney);
                Doing(performingText);
                Hide();
            });
            performBtn.gameObject.SetActive(true);
        }
        gameObject.SetActive(true);
    }

    private void Hide() {
        skipBtn.gameObject.SetActive(false);
        practiceBtn.gameObject.SetActive(false);
        performBtn.gameObject.SetActive(false);
    }

    private void Doing(string doing) {
        doingMsg = doing;
        msg.text = doing;
        _isDoing = true;
    }

    /// <summary>
    /// Trace: a dot is added when _step reaches 10, and then _step restarts at 1. So dots come on
    /// the 11th call and every 9th call after it, and the fifth dot, with _counter at 4, ends the
    /// wait.
    /// </summary>
    private void FixedUpdate() {
        if (_isDoing) {
            if (_step == _counterStep) {
                _step = 0;
                msg.text += '.';
                if (_counter == _maxCounter) {
                    _isDoing = false;
                    msg.text = doingMsg + " is finish";
                    practiceText.text = "Next";
                    // The old listeners are removed first so that Next does not also run the
                    // practice action.
                    practiceBtn.onClick.RemoveAllListeners();
                    practiceBtn.gameObject.SetActive(true);
                    practiceBtn.onClick.AddListener(()=>Helper.TransitionPixel(1));
                }
                _counter++;
            }
            _step++;
        }
    }
}
