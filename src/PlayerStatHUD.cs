/*
 * Shows the player's profile popup. Start fills the text fields once from the current save, and
 * Init opens the popup, then fills the three stat bars once the opening tween ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatHUD : MonoBehaviour
{
    /// <summary>
    /// Float maximums make the ratio a float even for whole-number stats; 150 intelligence gives
    /// 0.5.
    /// </summary>
    const float _intelligenceMax = 300;
    const float _charmMax = 300;
    const float _fitnessMax = 300;
    public Text fullName;
    public Text nickname;
    public Text born;
    public Text blood;
    public ProgressBar intelligenceBar;
    public ProgressBar charmBar;
    public ProgressBar fitnessBar;
    public Button backBtn;

    /// <summary>
    /// The order maps the stored blood type index: 0 is O, 1 A, 2 B, 3 AB.
    /// </summary>
    private enum BloodType
    {
        O,
        A,
        B,
        AB
    }

    void Start()
    {
        fullName.text = ": " + Data.CurrentSaveGameData.character.name;
        // The nickname is the first space-separated word of the full name.
        nickname.text = Data.CurrentSaveGameData.character.name.Split(' ')[0];
        born.text = ": " + Data.CurrentSaveGameData.character.birthDate.ToString("MMMM d, yyyy");
        blood.text = ": " + ((BloodType)Data.CurrentSaveGameData.character.bloodType).ToString();
        backBtn.onClick.AddListener(delegate ()
        {
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });
    }

    public void Init()
    {
        Helper.InPopUp(gameObject.GetComponent<CanvasGroup>()).setOnComplete(delegate () {
            intelligenceBar.UpdateBar(Data.CurrentSaveGameData.playerStat.intelligence / _intelligenceMax);
            charmBar.UpdateBar(Data.CurrentSaveGameData.playerStat.charm / _charmMax);
            fitnessBar.UpdateBar(Data.CurrentSaveGameData.playerStat.fitness / _fitnessMax);
        });
    }
}
