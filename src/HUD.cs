/*
 * Shows the current save's date, week type, money and energy, reading Data.CurrentSaveGameData
 * once at Start. AddMoney changes the money at once, but it animates a notice and refreshes the
 * money label only after the notice fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
    /// <summary>
    /// NotSet takes the value 0, so month numbers 1 to 12 map to the month names.
    /// </summary>
    private enum Month {
        NotSet, January, February, March, April, May, June, July, August, September, October, November, December
    }
    public Text dateLbl;
    public Text weekTypeLbl;
    public Text moneyLbl;
    public Text moneyNotif;
    public RectTransform moneyNotifRectTrans;
    public Image[] energyImgs = new Image[2];
    private readonly Vector2 _moneyPosBottom = new Vector2(113, -46f);
    private readonly Vector2 _moneyPosTop = new Vector2(113, -10f);

    private void Start() {
        UpdateLabels();
    }

    private void UpdateLabels() {
        // Example: year 2, month 3 and week 1 give "2, Mar", then "Week:1" on the next line; the
        // month name is cut to three letters.
        dateLbl.text = Data.CurrentSaveGameData.inGameDate.year+", "+((Month)Data.CurrentSaveGameData.inGameDate.month).ToString().Substring(0,3)+"\nWeek:"+Data.CurrentSaveGameData.inGameDate.week;
        // Period 1 shows Weekday; any other value shows Weekend.
        weekTypeLbl.text = Data.CurrentSaveGameData.inGameDate.period == 1 ? "Weekday" : "Weekend";
        moneyLbl.text = "Rp " + Data.CurrentSaveGameData.money + "K";
        RenderEnergy();
    }

    private void RenderEnergy() {
        // Energy 0, 1 or 2 sets how many of the two icons are on; any other value leaves the
        // sprites as they were.
        switch (Data.CurrentSaveGameData.energy) {
            case 0:
                energyImgs[0].sprite = Resources.Load<Sprite>("ui/hud/energy_off");
                energyImgs[1].sprite = Resources.Load<Sprite>("ui/hud/energy_off");
                break;
            case 1:
                energyImgs[0].sprite = Resources.Load<Sprite>("ui/hud/energy_on");
                energyImgs[1].sprite = Resources.Load<Sprite>("ui/hud/energy_off");
                break;
            case 2:
                energyImgs[0].sprite = Resources.Load<Sprite>("ui/hud/energy_on");
                energyImgs[1].sprite = Resources.Load<Sprite>("ui/hud/energy_on");
                break;
            default:
                break;
        }
    }

    public void AddMoney(int money) {
        Data.CurrentSaveGameData.money += money;
        if (money >= 0) {
            // Color.green has full alpha, so this also undoes the alpha of 0 left by the last
            // fade.
            moneyNotif.color = Color.green;
            moneyNotif.text = "+ Rp " + money + "K";
            moneyNotifRectTrans.anchoredPosition = _moneyPosBottom;
            moneyNotif.gameObject.SetActive(true);
            AudioManager.instance.PlaySfx(AudioManager.SFXAdd);
            // Gains slide the notice up from the lower spot, and losses slide it down from the
            // upper one.
            LeanTween.move(moneyNotifRectTrans, _moneyPosTop, 1f).setEase(LeanTweenType.easeOutQuint).setOnComplete(FadeOutMoney);
        }
        else {
            moneyNotif.color = Color.red;
            // Makes the amount positive for the text; for example, -50 becomes 50.
            money -= money * 2;
            moneyNotif.text = "- Rp " + money + "K";
            moneyNotifRectTrans.anchoredPosition = _moneyPosTop;
            moneyNotif.gameObject.SetActive(true);
            AudioManager.instance.PlaySfx(AudioManager.SFXDecrease);
            LeanTween.move(moneyNotifRectTrans, _moneyPosBottom, 1f).setEase(LeanTweenType.easeOutQuint).setOnComplete(FadeOutMoney);
        }
    }

    private void FadeOutMoney() {
        LeanTween.textAlpha(moneyNotifRectTrans, 0f, 0.5f).setOnComplete(()=>{
            moneyLbl.text = "Rp " + Data.CurrentSaveGameData.money + "K";
            moneyNotif.gameObject.SetActive(false);
        });
    }
}
