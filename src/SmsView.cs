/*
 * SetSmsItems creates one bubble per stored text index, sizes each to its text, stacks them from
 * the top with 14 units between them, and sets the scroll content height to the total. Back slides
 * the view off-screen, then destroys the bubbles and clears the list, so the next SetSmsItems
 * starts filling from index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmsView : MonoBehaviour
{
    public Text nameLbl;
    public Button backBtn;
    public RectTransform rectTrans;
    public Transform smsContainer;
    public RectTransform smsContainerRect;

    private List<SmsItem> _smsItems = new List<SmsItem>();

    void Start()
    {
        backBtn.onClick.AddListener(() =>
        {
            LeanTween.move(rectTrans, new Vector2(257.5f, -528), 0.5f)
                .setEase(LeanTweenType.easeOutQuint)
                .setOnComplete(() =>
                {
                    int max = _smsItems.Count;
                    for (int i = 0; i < max; i++)
                    {
                        Destroy(_smsItems[i].gameObject);
                    }
                    _smsItems = new List<SmsItem>();
                    rectTrans.gameObject.SetActive(false);
                });
        });
    }

    public void SetSmsItems(List<int> texts)
    {
        int max = texts.Count;
        for (int i = 0; i < max; i++)
        {
            _smsItems.Add(Instantiate(Resources.Load<SmsItem>("prefab/smsItem")));
            // Indexing by i assumes the list was empty on entry, which the back button's cleanup
            // ensures.
            _smsItems[i].transform.SetParent(smsContainer, false);
            _smsItems[i].msg.text = SmsPanel.TextMessages[texts[i]];
            _smsItems[i].Resize();
        }

        float currHeight = 0;
        float lastHeight = 0;
        for (int i = 0; i < max; i++)
        {
            _smsItems[i].rectTrans.anchoredPosition = new Vector2(0, - currHeight);
            // With bubbles 70 and 40 high, they sit at 0 and -84 and the content height becomes 84
            // + 54 = 138.
            lastHeight = _smsItems[i].rectTrans.sizeDelta.y + 14;
            currHeight += lastHeight;
        }

        smsContainerRect.sizeDelta = new Vector2(518, currHeight);
    }
}
