/*
 * Shows one in-game month at a time as eight event labels with matching overlays, and lets the
 * player step between August 2015 and July 2017. Start seeds the shown year and month from the
 * current save's in-game date. Each button press then updates four things in the same order: a
 * month counter, the year and month, the label, and the events. The counter and the year/month
 * pair move together, while SetBtnState decides whether a further step is possible, so the two
 * stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class CalendarPanel : MonoBehaviour {

    public Text monthYear;
    public Button prevBtn;
    public Button nextBtn;
    public List<Text> eventLabels = new List<Text>(8);
    public List<GameObject> overlays = new List<GameObject>(8);

    private int _calendarYear;
    private int _calendarMonth;
    /// <summary>
    /// Months elapsed since August 2015, which is the first calendar page; it selects which
    /// 16-entry block of Database.Instance.eventIds is rendered.
    /// </summary>
    private int _calendarPassedMonth;

    private void Start()
    {
        _calendarYear = Data.CurrentSaveGameData.inGameDate.year;
        _calendarMonth = Data.CurrentSaveGameData.inGameDate.month;

        UpdateMonthLabel();
        SetBtnState();

        // Example: an in-game date of October 2016 gives (1)*12 + (10-8) = 14.
        _calendarPassedMonth = (_calendarYear - Constant.StartYear) * Constant.MaxMonth + (_calendarMonth - Constant.StartMonth);
        RenderEvent();

        prevBtn.onClick.AddListener(() =>
        {
            _calendarPassedMonth--;
            PrevMonth();
            UpdateMonthLabel();
            RenderEvent();
            SetBtnState();
        });

        nextBtn.onClick.AddListener(() =>
        {
            _calendarPassedMonth++;
            NextMonth();
            UpdateMonthLabel();
            RenderEvent();
            SetBtnState();
        });
    }

    private void SetBtnState()
    {
        // Turning off the Button component stops it reacting to clicks, which holds the view at
        // the first page, August 2015.
        if (_calendarMonth == Constant.StartMonth && _calendarYear == Constant.StartYear)
        {
            prevBtn.enabled = false;
        }
        else
        {
            if (prevBtn.enabled == false)
            {
                prevBtn.enabled = true;
            }
        }

        // July 2017 is the last page, and NextMonth also refuses to move past it.
        if (_calendarMonth == Constant.EndMonth && _calendarYear == Constant.MaxYear)
        {
            nextBtn.enabled = false;
        }
        else
        {
            if (nextBtn.enabled == false)
            {
                nextBtn.enabled = true;
            }
        }
    }

    private void UpdateMonthLabel()
    {
        // GetMonthName takes a 1-based month, which matches how _calendarMonth is stored, and
        // returns the name in the device's current culture.
        monthYear.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(_calendarMonth) + " " + _calendarYear;
    }

    /// <summary>
    /// Fills the labels from the event table, then greys out slots according to where the shown
    /// month sits relative to the save's in-game date.
    /// </summary>
    private void RenderEvent()
    {
        int shifter = 0;
        // Each month owns 16 consecutive entries, and only every second one is read, giving 8
        // labels. Example: counter 14 reads indices 224, 226, …, 238 into labels 0–7.
        for (int i = _calendarPassedMonth * 16; i < 16 * (_calendarPassedMonth + 1); i += 2)
        {
            eventLabels[shifter].text = Constant.EventDates[Database.Instance.eventIds[i]].name;
            shifter++;
        }

        if (_calendarYear < Data.CurrentSaveGameData.inGameDate.year)
        {
            SetAllOverlayOn(true);
        }
        else if (_calendarYear == Data.CurrentSaveGameData.inGameDate.year)
        {
            if (_calendarMonth < Data.CurrentSaveGameData.inGameDate.month)
            {
                SetAllOverlayOn(true);
            }
            else if (_calendarMonth == Data.CurrentSaveGameData.inGameDate.month)
            {
                // Maps week and period to a slot, assuming two periods per week. Example: week 3,
                // period 2 gives (2)*2 + 1 = 5, so overlays 0–4 are shown and 5–7 are hidden.
                int index = (Data.CurrentSaveGameData.inGameDate.week - 1) * 2 + (Data.CurrentSaveGameData.inGameDate.period - 1);
                for (int i = 0; i < 8; i++)
                {
                    if (i < index)
                    {
                        overlays[i].SetActive(true);
                    }
                    else
                    {
                        overlays[i].SetActive(false);
                    }
                }
            }
            else
            {
                SetAllOverlayOn(false);
            }
        }
        else
        {
            SetAllOverlayOn(false);
        }
    }

    /// <summary>
    /// Wraps December to January and increments the year only while it is below 2017; at July 2017
    /// the month is left unchanged.
    /// </summary>
    private void NextMonth() {
        if (_calendarMonth < Constant.MaxMonth) {
            if (_calendarYear == Constant.MaxYear && _calendarMonth == Constant.EndMonth) {
            }
            else {
                _calendarMonth++;
            }
        }
        else {
            _calendarMonth = Constant.MinMonth;
            if (_calendarYear < Constant.MaxYear) {
                _calendarYear++;
            }
        }
    }

    /// <summary>
    /// Has no lower bound of its own; the previous button being disabled at August 2015 keeps it
    /// from going earlier.
    /// </summary>
    private void PrevMonth() {
        if(_calendarMonth > Constant.MinMonth) {
            _calendarMonth--;
        }
        else {
            _calendarMonth = Constant.MaxMonth;
            _calendarYear--;
        }
    }

    private void SetAllOverlayOn(bool val) {
        for (int i = 0; i < 8; i++)
        {
            overlays[i].SetActive(val);
        }
    }
}
