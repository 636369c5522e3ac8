/*
 * Runs a timed matching board. Start shuffles the items, lays them out four per row, and wires
 * each button to the ClickItem coroutine. The start button hides its panel before launching the
 * countdown. ClickItem tracks up to two chosen items with _boardType and resolves a pair on the
 * click after it, except at the last count. StartTimer and ClickItem share _totalVisibleItem and
 * timerLength: running out of time calls Lose, and clearing the last count with time left calls
 * Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SameGame : MonoBehaviour
{
    private const int _maxOpenedItem = 2;
    private int[] _openedItemIdxs = new int[_maxOpenedItem];
    /// <summary>
    /// Starts at 8 and drops by one for each dismissed pair; StartTimer stops once it reaches zero.
    /// </summary>
    private int _totalVisibleItem = 8; 
    private WaitForSeconds _1s = new WaitForSeconds(1);
    private enum BoardType {
        AllClosed,
        OpenOne,
        OpenTwo
    }
    private BoardType _boardType;
    public Button startBtn;
    public CanvasGroup startPanel;
    public int timerLength;
    public Text timerLabel;
    public List<SameGameItem> items = new List<SameGameItem>();
    public EndGamePanel endGamePanel;

    void Start() {
        // disable multi-touch
        Input.multiTouchEnabled = false;
       
        items.Shuffle();
        for (int i = 0, j = items.Count; i < j; i++) {
           if (i < 4) {
                // Slots are 92 units apart with four per row; for example, item 5 goes to column
                // 1, row 1, at (92, -92).
                items[i].rectTrans.anchoredPosition = new Vector3(92 * i, 0, 0);
           } else if (i < 8) {
                items[i].rectTrans.anchoredPosition = new Vector3(92 * (i - 4), -92, 0);
           } else if (i < 12) {
                items[i].rectTrans.anchoredPosition = new Vector3(92 * (i - 8), -184, 0);
           } else if (i < 16) {
                items[i].rectTrans.anchoredPosition = new Vector3(92 * (i - 12), -276, 0);
           }
           // Copies i so each listener captures its own index instead of the shared loop variable.
           int tmp = i;
           items[i].btn.onClick.AddListener(() => {
               StartCoroutine(ClickItem(tmp));
           });
        }
        this.startBtn.onClick.AddListener(() => { 
            Helper.OutPopUp(this.startPanel).setOnComplete(()=> { 
                this.startPanel.gameObject.SetActive(false);
                StartCoroutine(StartTimer());
            });
        });
    } 

    private IEnumerator ClickItem(int idx) {
        switch (_boardType) {
            case BoardType.AllClosed:
                _openedItemIdxs[0] = idx;
                _boardType = BoardType.OpenOne;
                break;
            case BoardType.OpenOne:
                _openedItemIdxs[1] = idx;
                _boardType = BoardType.OpenTwo;

                // check last item
                if (_totalVisibleItem == 1) {
                    _totalVisibleItem--;
                    yield return new WaitForSeconds(1);
                    items[_openedItemIdxs[0]].Dismiss();
                    items[_openedItemIdxs[1]].Dismiss();
                    
                    // check timer condition
                    if (this.timerLength > 0) {
                        this.Win();
                    }
                    yield break;
                }
                break;
            // A click while two are chosen first resolves that pair: equal index values dismiss
            // both, otherwise both close. The clicked item then becomes the first of the next
            // pair.
            case BoardType.OpenTwo:
                if (items[_openedItemIdxs[0]].index == items[_openedItemIdxs[1]].index) {
                    items[_openedItemIdxs[0]].Dismiss();
                    items[_openedItemIdxs[1]].Dismiss();
                    _totalVisibleItem--;
                } else {
                    items[_openedItemIdxs[0]].Close();
                    items[_openedItemIdxs[1]].Close();
                }
                _openedItemIdxs[0] = idx;
                _boardType = BoardType.OpenOne;
                break;
        }
    }

    private IEnumerator StartTimer() {
        // Shows each value for one second. For example, timerLength 3 shows 3, 2, 1 and 0, calls
        // Lose at 0, then drops to -1 and exits. The loop also ends once _totalVisibleItem reaches
        // zero.
        while (this.timerLength > -1 && _totalVisibleItem > 0) {
            this.timerLabel.text = this.timerLength.ToString();
            
            // when timer == 0 but opened item > 0
            if (this.timerLength == 0) {
                if (_totalVisibleItem > 0) {
                    this.Lose();
                }
                yield return 0;
            }
            
            yield return _1s;
            this.timerLength--;
        }
    }

    private void Win() {
        this.endGamePanel.DisplayWin();
    }

    private void Lose() {
        // Disables every item so no clicks reach the board after the loss.
        for (int i = 0, j = items.Count; i < j; i++) {
            if (items[i].btn.interactable) {
                items[i].btn.interactable = false;
            }
        }
        this.endGamePanel.DisplayLose();
    }
}
