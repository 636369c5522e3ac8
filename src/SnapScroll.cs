/*
 * Snaps a vertical ScrollRect to whole pages as tall as mask when a drag ends, in the drag's
 * direction, then calls endDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SnapScroll : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    public ScrollRect scrollRect;
    public RectTransform mask;
    [HideInInspector]
    public int currentIndex;
    public UnityEngine.Events.UnityAction endDrag;
    private Vector2 _beginPos;

    public void OnEndDrag(PointerEventData eventData)
    {
        if(scrollRect.vertical)
        {
            float diff = eventData.position.y - _beginPos.y;
            // With page height 400 and content y 950: gap is 150 and currentIndex 2; an upward
            // drag moves content to 1200, a downward one to 800.
            int gap = (int)scrollRect.content.anchoredPosition.y % (int)mask.sizeDelta.y;
            currentIndex = (int)scrollRect.content.anchoredPosition.y / (int)mask.sizeDelta.y;
            if(diff > 0)
            {
                scrollRect.content.anchoredPosition -= new Vector2(0, gap - mask.sizeDelta.y);
            }
            else
            {
                scrollRect.content.anchoredPosition -= new Vector2(0, gap);
            }

            if(endDrag!=null)
            {
                endDrag.Invoke();
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The press position is used so the direction counts from where the finger first touched.
        _beginPos = eventData.pressPosition;
    }
}
