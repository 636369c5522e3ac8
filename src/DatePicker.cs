/*
 * Fills the year and month pickers at start: years run from minBirthYear to maxBirthYear
 * inclusive, so 1980 to 1999 gives 20 entries, and months are stored as 0 to 11.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DatePicker : MonoBehaviour
{
    public int maxBirthYear;
    public int minBirthYear;
    public Picker yearPicker;
    public MonthPicker monthPicker;
    public Picker dayPicker;

    void Start()
    {
        if(minBirthYear>maxBirthYear)
        {
            throw new Exception("minYearBirth must be less than maxYearBirth");
        }
        int totalData = maxBirthYear - minBirthYear + 1;
        for (int i = 0; i < totalData; i++)
        {
            yearPicker.datas.Add(minBirthYear + i);
        }
        // Init reads the data count and the active entry, so it runs only after the list is
        // filled.
        yearPicker.Init();

        for (int i = 0; i < 12; i++)
        {
            monthPicker.datas.Add(i);
        }
        monthPicker.Init();
    }
}
