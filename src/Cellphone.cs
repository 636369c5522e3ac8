/*
 * Connects the main phone screen. The call, SMS and game buttons each activate their panel and
 * slide it to the on-screen position, and exit calls Helper.TransitionFade with 5. The game button
 * shows a notice instead once the save marks a game as played.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cellphone : MonoBehaviour
{
    public Button callBtn;
    public Button smsBtn;
    public Button gameBtn;
    public RectTransform callPanel;
    public RectTransform smsView;
    public RectTransform gamePanel;
    public Button exitBtn;
    public ConfirmPanel confirmPanel;
    
    [HideInInspector]
    public const float panelXpos = 257.5f;
    /// <summary>
    /// Indexed by heroine slot 0 to 2; the call screen and SMS list both read it.
    /// </summary>
    public static readonly string[] avatarSpritePaths =
    {
        "ui/cellphone/avatar_shanti",
        "ui/cellphone/avatar_lia",
        "ui/cellphone/avatar_siska"
    };

    void Start()
    {
        exitBtn.onClick.AddListener(() => { Helper.TransitionFade(.5f, 5); });

        callBtn.onClick.AddListener(() =>
        {
            ShowPanel(callPanel);
        });

        smsBtn.onClick.AddListener(() =>
        {
            ShowPanel(smsView);
        });

        gameBtn.onClick.AddListener(() =>
        {
            if (Data.CurrentSaveGameData.isPlayedGame)
            {
                confirmPanel.ShowConfirm("You can only play the game\nonce a day", null);
            }
            else
            {
                ShowPanel(gamePanel);
            }
        });
    }

    private void ShowPanel(RectTransform rectTrans)
    {
        rectTrans.gameObject.SetActive(true);
        LeanTween.move(rectTrans, new Vector2(panelXpos, 0), 0.5f).setEase(LeanTweenType.easeOutQuint);
    }

    private void OnLevelWasLoaded(int level)
    {
        // 11 and 12 are the levels GamePanel loads, so the game button is disabled while either of
        // them is loaded.
        if (level == 11 || level == 12)
        {
            gameBtn.interactable = false;
        }
    }
}
