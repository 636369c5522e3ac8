/*
 * Steps through a list of integers with minus and plus buttons and shows the active number. Each
 * button hides itself at its end of the list, so activeIndex stays in range.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Picker : MonoBehaviour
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
            label.text = datas[activeIndex].ToString();
            if (activeIndex > 0 && !minBtn.gameObject.activeInHierarchy)
            {
                minBtn.gameObject.SetActive(true);
            }
            // With 20 entries, plus hides once activeIndex reaches 19.
            if (activeIndex == (_totalData-1))
            {
                plusBtn.gameObject.SetActive(false);
            }
        });

        minBtn.onClick.AddListener(delegate ()
        {
            activeIndex--;
            label.text = datas[activeIndex].ToString();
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
    /// Call after filling datas: it caches the count that the end checks use and reads the active
    /// entry, so an empty list fails here.
    /// </summary>
    public void Init()
    {
        _totalData = datas.Count;
        label.text = datas[activeIndex].ToString();
        minBtn.gameObject.SetActive(false);
        plusBtn.gameObject.SetActive(activeIndex < _totalData - 1);
    }
}
