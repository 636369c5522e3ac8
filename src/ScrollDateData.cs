/*
 * Fills three scroll columns for a birth-date picker at start: years, month names and days. Each
 * column stores zero-based values and shows each one plus one. The template label holds the first
 * value and instantiated copies are stacked downward under it. Pressing OK pops the panel out
 * through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class ScrollDateData : MonoBehaviour
{
    public Button okBtn;

    public int maxYearBirth;
    public int minYearBirth;

    public ScrollData yearData;
    public ScrollData monthData;
    public ScrollData dayData;

    public Picker yearPicker;
    public Picker monthPicker;
    public Picker dayPicker;

    void Start()
    {
        // Throws rather than build an inverted year list; equal bounds are allowed and give a
        // single year.
        if (maxYearBirth < minYearBirth)
        {
            throw new System.Exception("minYearBirth must be less than maxYearBirth");
        }

        #region render Year
        int yearDataLength = (maxYearBirth - minYearBirth) + 1;
        for (int i = 0; i < yearDataLength; i++)
        {
            // Stores each year minus one because RenderData adds one back when showing it; with
            // min 1990 and max 1992 the list is 1989, 1990, 1991 and the column shows 1990 to
            // 1992.
            yearData.datas.Add(minYearBirth + i - 1);
        }

        RenderData(yearData);
        #endregion

        #region Render month
        // Months are stored 0 to 11 and turned into names for 1 to 12 by RenderMonth.
        for (int i = 0; i < 12; i++)
        {
            monthData.datas.Add(i);
        }
        RenderMonth();
        #endregion

        #region render day

        // Days are stored 0 to 30 and show as 1 to 31, the same list for every month.
        for (int i = 0; i < 31; i++)
        {
            dayData.datas.Add(i);
        }

        RenderData(dayData);
        #endregion

        // The end-of-drag callback is assigned, not added, so it replaces whatever SnapScroll held
        // before.
        yearData.gameObject.GetComponent<SnapScroll>().endDrag = AdjustDayData;
        monthData.gameObject.GetComponent<SnapScroll>().endDrag = AdjustDayData;

        okBtn.onClick.AddListener(() =>
        {
            Helper.OutPopUp(gameObject.GetComponent<CanvasGroup>());
        });
    }

    // this for month, you want to show on the scroll the month in name, not just number
    void RenderMonth()
    {
        // GetMonthName takes 1 to 12, so the stored value is offset by one; names follow the
        // device's current culture.
        monthData.initialItem.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthData.datas[0] + 1);

        Text tempText;
        int itemSizeInY = (int)monthData.initialItem.GetComponent<RectTransform>().sizeDelta.y;
        int numOfItem = monthData.datas.Count;
        for (int i = 1; i < numOfItem; i++)
        {
            // Each copy sits one item height below the previous; the template itself stays at
            // index 0.
            tempText = Instantiate(monthData.initialItem, new Vector2(0, (-itemSizeInY * i)), Quaternion.identity);
            tempText.transform.SetParent(monthData.itemContainer, false);
            tempText.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthData.datas[i] + 1);
        }

        // The container grows to hold every item, so 12 items of height 40 give 480 and the scroll
        // can reach the last one.
        monthData.itemContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(monthData.initialItem.GetComponent<RectTransform>().sizeDelta.x, itemSizeInY * numOfItem);
    }

    // render day or year
    void RenderData(ScrollData sd)
    {
        // Reuses the template label for the first value, so only Count minus one copies are made.
        sd.initialItem.text = (sd.datas[0] + 1).ToString();

        Text tempText;
        // The item height is truncated to whole units before it positions copies and sizes the
        // container.
        int itemSizeInY = (int)sd.initialItem.GetComponent<RectTransform>().sizeDelta.y;
        int numOfItem = sd.datas.Count;
        for (int i = 1; i < numOfItem; i++)
        {
            tempText = Instantiate(sd.initialItem, new Vector2(0, (-itemSizeInY * i)), Quaternion.identity);
            tempText.transform.SetParent(sd.itemContainer, false);
            tempText.text = (sd.datas[i] + 1).ToString();
        }

        // For 31 days at item height 40 the container becomes 1240 tall.
        sd.itemContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(sd.initialItem.GetComponent<RectTransform>().sizeDelta.x, itemSizeInY * numOfItem);
    }

    void AdjustDayData() 
    {
    }
}
