/*
 * Debug window that mirrors the save data into text and input fields and writes edited values
 * back. RenderStats fills every field from Data.CurrentSaveGameData and then shows the window. The
 * set button parses the input fields back into money, the three player stats and the three heroine
 * affections. Date, energy, relationships and the appearance index are display-only.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class StatsWindow : MonoBehaviour
{
    public Button closeBtn;

    public Button setStatBtn;
    public Text date;
    public Text energy;
    public InputField money;
    public InputField playerIntl;
    public InputField playerFit;
    public InputField playerCharm;

    public InputField shantiAffection;
    public InputField nataliaAffection;
    public InputField fransiskaAffection;

    public Text shantiRel;
    public Text nataliaRel;
    public Text fransiskaRel;
    public Text heroineAppearanceIdx;

    private void Start()
    {
        closeBtn.onClick.AddListener(()=>
        {
            this.gameObject.SetActive(false);
        });

        setStatBtn.onClick.AddListener(()=>
        {
            // Each edited field must hold an integer, because int.Parse throws on anything else;
            // fields assigned before the failing one keep their new values.
            Data.CurrentSaveGameData.money = int.Parse(money.text);
            
            Data.CurrentSaveGameData.playerStat.intelligence = int.Parse(playerIntl.text);
            Data.CurrentSaveGameData.playerStat.fitness = int.Parse(playerFit.text);
            Data.CurrentSaveGameData.playerStat.charm = int.Parse(playerCharm.text);

            Data.CurrentSaveGameData.heroines[0].affection = int.Parse(shantiAffection.text);
            Data.CurrentSaveGameData.heroines[1].affection = int.Parse(nataliaAffection.text);
            Data.CurrentSaveGameData.heroines[2].affection = int.Parse(fransiskaAffection.text);
        });
    }

    public void RenderStats()
    {
        // E.g. year 2016, month 3, week 2 and period 1 render as "2016 Mar, 2nd week, weekday"
        // under an English culture.
        date.text = Data.CurrentSaveGameData.inGameDate.year + GetMonthAndWeek() + GetWeektype();
        energy.text = Data.CurrentSaveGameData.energy.ToString();
        money.text = Data.CurrentSaveGameData.money.ToString();

        playerIntl.text = Data.CurrentSaveGameData.playerStat.intelligence.ToString();
        playerFit.text = Data.CurrentSaveGameData.playerStat.fitness.ToString();
        playerCharm.text = Data.CurrentSaveGameData.playerStat.charm.ToString();

        shantiAffection.text = Data.CurrentSaveGameData.heroines[0].affection.ToString();
        nataliaAffection.text = Data.CurrentSaveGameData.heroines[1].affection.ToString();
        fransiskaAffection.text = Data.CurrentSaveGameData.heroines[2].affection.ToString();
        heroineAppearanceIdx.text = Data.CurrentSaveGameData.heroineApperanceIndex.ToString();

        shantiRel.text = Data.CurrentSaveGameData.heroines[0].relationship.ToString();
        nataliaRel.text = Data.CurrentSaveGameData.heroines[1].relationship.ToString();
        fransiskaRel.text = Data.CurrentSaveGameData.heroines[2].relationship.ToString();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// The month name comes from the current culture and is cut to three characters, so month must
    /// be 1 to 12 and its name at least three letters long. Weeks outside 1 to 4 leave the week
    /// part empty.
    /// </summary>
    private string GetMonthAndWeek()
    {
        StringBuilder sb = new StringBuilder(" ");
        string weekName;

        switch(Data.CurrentSaveGameData.inGameDate.week)
        {
            case 1:
                weekName = "1st week";
                break;
            case 2:
                weekName = "2nd week";
                break;
            case 3:
                weekName = "3rd week";
                break;
            case 4:
                weekName = "4th week";
                break;
            default:
                weekName = String.Empty;
                break;
        }

       sb.Append(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Data.CurrentSaveGameData.inGameDate.month).Substring(0, 3)).Append(", ").Append(weekName);
       
        return sb.ToString();
    }

    /// <summary>
    /// Period 1 reads as weekday; any other value is shown as weekend.
    /// </summary>
    private string GetWeektype()
    {
       return Data.CurrentSaveGameData.inGameDate.period == 1 ? ", weekday" : ", weekend";
    }
}
