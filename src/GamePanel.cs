/*
 * Sets the save's played flag before loading level 11 or 12; Cellphone checks that flag to refuse
 * a second game. Back slides the panel off-screen and then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public Button backBtn;
    public Button sameGameBtn;
    public Button blackjackBtn;
    
    void Start()
    {
        sameGameBtn.onClick.AddListener(() =>
        {
            Data.CurrentSaveGameData.isPlayedGame = true;
            Helper.TransitionFade(.5f, 11);
        });

        blackjackBtn.onClick.AddListener(() =>
        {
            Data.CurrentSaveGameData.isPlayedGame = true;
            Helper.TransitionFade(.5f, 12);
        });

        backBtn.onClick.AddListener(() =>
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
