/*
 * Animates the prize box and reveals it on tap. Start bobs the box up and down by 10 units. A
 * press stops the bob, fades the gift out and pops in the tapped group. Only when that popup
 * finishes does it raise onBoxTapped and start an endless four-second spin of back_shine.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeBox : MonoBehaviour
{
    public event System.Action onBoxTapped;
    public Image gift;
    public CanvasGroup tapped;
    public RectTransform back_shine;
    public Text prizeLabel;
    public Button btn;

    private void Start() {
        RectTransform rectTrans = this.GetComponent<RectTransform>();
        Vector2 start = rectTrans.anchoredPosition;
        Vector2 dest = start + new Vector2(0, 10);
        LTDescr tween = LeanTween.move(rectTrans, dest, 0.5f).setLoopPingPong();
        this.btn.onClick.AddListener(() => {
            tween.cancel();
            gift.CrossFadeAlpha(0, 0.2f, true);
            Helper.InPopUp(tapped).setOnComplete(() => {
                if (this.onBoxTapped != null) {
                    this.onBoxTapped.Invoke();
                }
                LeanTween.rotateAroundLocal(back_shine, Vector3.forward, 360, 4).setLoopClamp();
            });
        });
    }
}
