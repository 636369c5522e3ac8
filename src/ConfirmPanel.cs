/*
 * Shows a popup with a message and either yes/no or a single OK. Passing a callback to ShowConfirm
 * shows both buttons and keeps the callback until Yes runs it after the pop-out animation. Passing
 * none turns the No button into a centred OK that just closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPanel : MonoBehaviour {

    public CanvasGroup canvGrp;
    public Button yesBtn;
    public Button noBtn;
    public Image noBtnImg;
    public RectTransform noBtnRectTrans;
    public Text label;

    public event System.Action onYesClicked;

    /// <summary>
    /// Where the No button sits when both buttons show; OK mode keeps only its Y and centres X.
    /// </summary>
    private Vector2 _noBtnOriginalPos = new Vector2(-125, 103);

    void Start() {
        yesBtn.onClick.AddListener(ClickYesBtn);
        noBtn.onClick.AddListener(ClickNoBtn);
    }

    public void ShowConfirm(string label, System.Action onYesClicked = null) {
        this.label.text = label;

        if(onYesClicked == null) {
            noBtnImg.sprite = Resources.Load<Sprite>("ui/text_img_btn/button_ok");
            noBtnRectTrans.anchoredPosition = new Vector2(0, _noBtnOriginalPos.y);
            yesBtn.gameObject.SetActive(false);
        } else {
            noBtnImg.sprite = Resources.Load<Sprite>("ui/text_img_btn/button_no");
            noBtnRectTrans.anchoredPosition = _noBtnOriginalPos;
            yesBtn.gameObject.SetActive(true);
            // Assigns rather than adds, so any previous pending callback is replaced.
            this.onYesClicked = onYesClicked;
        }
        Helper.InPopUp(canvGrp);
    }

    void HideConfirm() {
        onYesClicked = null;
        Helper.OutPopUp(canvGrp);
    }

    void ClickYesBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXOk);
        // The callback waits for the pop-out tween, so the next step starts after the popup is
        // gone.
        Helper.OutPopUp(canvGrp).setOnComplete(OnYesClickedAnimationCompleted);
    }

    void OnYesClickedAnimationCompleted() {
        // Only the Yes path deactivates the panel object; No leaves it active and just pops it
        // out.
        gameObject.SetActive(false);
        onYesClicked();
        onYesClicked = null;
    }

    void ClickNoBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
        HideConfirm();
    }
}
