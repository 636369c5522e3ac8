/*
 * Shows the three heroines as call buttons labelled with their names from the save data. Pressing
 * one while no call is active gives its index to the call screen, starts the call coroutine,
 * slides the call screen up and hides the cancel button. Cancel slides this panel off-screen and
 * deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CallPanel : MonoBehaviour
{
    public CallInProgress callInProgress;
    public Button cancelBtn;

    public List<Button> heroineBtns = new List<Button>(3); 
    public List<Text> btnLabels = new List<Text>(3); 

    void Start()
    {      
        for (int i = 0; i < 3; i++)
        {
            btnLabels[i].text = Constant.CharsName[Data.CurrentSaveGameData.heroines[i].charNameIndex];

            // Copied into a local so each listener captures its own slot instead of the final loop
            // value.
            int idx = i;
            heroineBtns[i].onClick.AddListener(() =>
            {
                // Blocks a second call while the call screen is still active.
                if (!callInProgress.isActiveAndEnabled)
                {                    
                    callInProgress.heroineIdx = idx;
                    callInProgress.gameObject.SetActive(true);
                    // The coroutine runs on this panel's MonoBehaviour, so deactivating this
                    // panel's object stops the call loop.
                    StartCoroutine(callInProgress.Call());
                    LeanTween.move(callInProgress.rectTrans, new Vector2(257.5f, 0), 0.5f)
                        .setEase(LeanTweenType.easeOutQuint);
                    cancelBtn.gameObject.SetActive(false);
                }
            });
        }

        cancelBtn.onClick.AddListener(() =>
        {
            LeanTween.move(gameObject.GetComponent<RectTransform>(), new Vector2(257.5f, -528), 0.5f)
                .setEase(LeanTweenType.easeOutQuint)
                .setOnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
        });
    }
}
