/*
 * Debug date jump. The current in-game date is shown as highlighted year, month, week and period
 * buttons, and the player picks a target date piece by piece, each pick marked in a second colour.
 * Go converts the target to a heroine appearance index, overwrites the save date, sets energy to 2
 * and pixel-transitions to scene 5. Dates outside August 2015 to July 2017 are refused with only a
 * log message.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeMachine : MonoBehaviour
{
    /// <summary>
    /// Each week adds four slots and each period within a week two, so four weeks give 16 slots per
    /// month.
    /// </summary>
    private const int _appearanceIdxPerMonth = 16;

    public Button go;
    private InGameDate _goToDate;

    public Image[] yearBtnBgs = new Image[3];
    public Image[] monthBtnBgs = new Image[12];
    public Image[] weekBtnBgs = new Image[4];
    public Image[] weektypeBtnBgs = new Image[2];

    public Button[] yearBtns = new Button[3];
    public Button[] monthBtns = new Button[12];
    public Button[] weekBtns = new Button[4];
    public Button[] weektypeBtns = new Button[2];

    private Color _activeColor, _jumpColor;

    private void Start()
    {
        _activeColor = new Color32(255, 169, 224, 255);
        _jumpColor =  new Color32(255, 233, 159, 255);

        // The button arrays are zero-based, so year 2015 maps to slot 0, and months, weeks and
        // periods are each shifted down by one.
        yearBtnBgs[Data.CurrentSaveGameData.inGameDate.year - 2015].color = _activeColor;
        monthBtnBgs[Data.CurrentSaveGameData.inGameDate.month - 1].color = _activeColor;
        weekBtnBgs[Data.CurrentSaveGameData.inGameDate.week - 1].color = _activeColor;
        weektypeBtnBgs[Data.CurrentSaveGameData.inGameDate.period - 1].color = _activeColor;

        _goToDate = new InGameDate(Data.CurrentSaveGameData.inGameDate);
        
        for (int i = 0; i < yearBtns.Length; i++)
        {
            // ti holds this loop value, so each listener sets its own year.
            int ti = i;
            yearBtns[i].onClick.AddListener(()=>
            {
                ResetColors(yearBtnBgs);
                yearBtnBgs[ti].color = _jumpColor;
                _goToDate.year = ti + 2015;
            });
        }

        for (int i = 0; i < monthBtns.Length; i++)
        {
            int ti = i;
            monthBtns[i].onClick.AddListener(()=>
            {
                ResetColors(monthBtnBgs);
                monthBtnBgs[ti].color = _jumpColor;
                _goToDate.month = ti + 1;
            });
        }

        for (int i = 0; i < weekBtns.Length; i++)
        {
            int ti = i;
            weekBtns[i].onClick.AddListener(()=>
            {
                ResetColors(weekBtnBgs);
                weekBtnBgs[ti].color = _jumpColor;
                _goToDate.week = ti + 1;
            });
        }

        for (int i = 0; i < weektypeBtns.Length; i++)
        {
            int ti = i;
            weektypeBtns[i].onClick.AddListener(()=>
            {
                ResetColors(weektypeBtnBgs);
                weektypeBtnBgs[ti].color = _jumpColor;
                _goToDate.period = ti + 1;
            });
        }

        go.onClick.AddListener(()=>
        {
            // Accepted range: 2015 from August on, all of 2016, and 2017 up to July.
            if((_goToDate.year == 2015 && _goToDate.month >= 8) || (_goToDate.year == 2017 && _goToDate.month <= 7)|| (_goToDate.year > 2015 && _goToDate.year < 2017))
            {
                Data.CurrentSaveGameData.heroineApperanceIndex = DateToHeroineAppearanceIndex(_goToDate);
                Data.CurrentSaveGameData.inGameDate = new InGameDate(_goToDate);
                Data.CurrentSaveGameData.energy = 2;

                Helper.TransitionPixel(5);
                Debug.Log("valid row idx: "+ Data.CurrentSaveGameData.heroineApperanceIndex);
            }
            else
            {
                Debug.Log("invalid date");
            }

        });
    }

    private void ResetColors(Image[] imgs)
    {
        int len = imgs.Length;
        for (int i = 0; i < len; i++)
        {
            if(imgs[i].color != Color.white)
            {
                imgs[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// August 2015 maps to 0, January 2016 starts at 80 (five 2015 months times 16) and January
    /// 2017 at 272 (80 plus 12 times 16); each week adds 4 and each period 2. E.g. March 2016, week
    /// 2, period 2 gives 80 + 32 + 4 + 2 = 118.
    /// </summary>
    private int DateToHeroineAppearanceIndex(InGameDate igd)
    {
        int appearanceIdx = 0;

        switch(igd.year)
        {
            case 2015:
                appearanceIdx = appearanceIdx + (igd.month - 8) * _appearanceIdxPerMonth;
                break;
            case 2016:
                appearanceIdx = appearanceIdx + 80;
                appearanceIdx = appearanceIdx + (igd.month - 1) * _appearanceIdxPerMonth;
                break;
            case 2017:
                appearanceIdx =  appearanceIdx + 272;
                appearanceIdx = appearanceIdx + (igd.month - 1) * _appearanceIdxPerMonth;
                break;
            default:
                break;
        }

        appearanceIdx = appearanceIdx + (igd.week-1) * 4;
        appearanceIdx = appearanceIdx + (igd.period-1) * 2;

        return appearanceIdx;
    }
}
