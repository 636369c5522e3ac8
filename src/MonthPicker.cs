/*
 * Steps through a list of 0-based month numbers with minus and plus buttons and shows the current
 * culture's month name. The buttons hide at the ends, which keeps activeIndex within the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Globalization;

public class MonthPicker : MonoBehaviour
{
    public Button minBtn;
    public Button plusBtn;
    public Text label;
    public List<int> datas = new List<int>();
    public int activeIndex = 0;
    private int _totalData = 0;

    void Start()
    {
        
        plusBtn.onClick.AddListener(delegate ()
        {
            activeIndex++;
            // GetMonthName is 1-based, so a stored 0 shows as January in an English culture.
            label.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(datas[activeIndex]+1);
            if (activeIndex > 0 && !minBtn.gameObject.activeInHierarchy)
            {
                minBtn.gameObject.SetActive(true);
            }
            if (activeIndex == (_totalData - 1))
            {
                plusBtn.gameObject.SetActive(false);
            }
        });

        minBtn.onClick.AddListener(delegate ()
        {
            activeIndex--;
            label.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(datas[activeIndex]+1);
            if (activeIndex < (_totalData - 1) && !plusBtn.gameObject.activeInHierarchy)
            {
                plusBtn.gameObject.SetActive(true);
            }
            if (activeIndex == 0)
            {
                minBtn.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Must run after datas is filled and non-empty, since it caches the count and reads the active
    /// entry; minus starts hidden, and plus shows only while an entry follows the active one.
    /// </summary>
    public void Init()
    {
        _totalData = datas.Count;
        label.text = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(datas[activeIndex]+1);
        minBtn.gameObject.SetActive(false);
        plusBtn.gameObject.SetActive(activeIndex < _totalData - 1);
    }
}
