/*
 * Shows unlocked background pictures as thumbnails on three swipeable pages, and lets one picture
 * be viewed full screen. Start fills the slots from GalleryData in its enumeration order. The drag
 * handlers snap the scroll container to the nearest page in the drag's direction and update the
 * page marker. While a GalleryItem is full screen, the other items are hidden and horizontal
 * scrolling is turned off. The drag handlers check that flag before doing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Gallery : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    public GalleryItem[] galleryItems = new GalleryItem[15];
    public RectTransform container;
    public Button backBtn;
    public PageMarker pageMarker;
    public ScrollRect scrollRect;

    private float _currPosX;
    private int _currPage;

    /// <summary>
    /// Container x for pages 0, 1 and 2, each one 960-wide page apart.
    /// </summary>
    private int[] _valideXPos = new int[] { 0, -960, -1920 };

    private void Start()
    {
        backBtn.onClick.AddListener(()=> 
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXCancel);
            Helper.OutPopUp(GetComponent<CanvasGroup>());
        });

        Dictionary<int, bool> data = GalleryData.Instance.GetData();
        int itemCount = 0;
        // The nth entry fills the nth slot, so the entry count must not exceed the 15 slots.
        // Locked entries keep their slot but show no picture.
        foreach (KeyValuePair<int, bool> _data in data)
        {
            if (_data.Value == true)
            {
                galleryItems[itemCount].Unlock(Database.Instance.backgrounds[_data.Key]);
            }

            galleryItems[itemCount].index = itemCount;

            itemCount++;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (scrollRect.horizontal == false)
        {
            return;
        }

        // A positive difference means the content was dragged left, toward later pages.
        if (_currPosX - container.anchoredPosition.x > 0)
        {
            // Snaps only if the container moved past the current page's position. Example: on page
            // 0 (x 0), dragging to x = -300 advances to page 1 and snaps to -960.
            if(container.anchoredPosition.x < _valideXPos[_currPage])
            {
                // At the last page the container snaps back to the same page.
                if (_currPage < _valideXPos.Length - 1) {
                    _currPage++;
                }

                LeanTween.move(container, new Vector2(_valideXPos[_currPage], 0) , 0.2f);
            }
        }
        else
        {
            if (container.anchoredPosition.x > _valideXPos[_currPage])
            {
                if(_currPage > 0) {
                    _currPage--;
                }

                LeanTween.move(container, new Vector2(_valideXPos[_currPage], 0), 0.2f);
            }
        }
        
        pageMarker.SetPage(_currPage);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (scrollRect.horizontal == false)
        {
            return;
        }

        _currPosX = container.anchoredPosition.x;
    }

    /// <summary>
    /// Hides every other item and locks horizontal scrolling so the full-screen picture cannot be
    /// swiped away.
    /// </summary>
    private void OnFullscreened(int galleryIdx)
    {
        scrollRect.horizontal = false;
        for (int i = 0; i < galleryItems.Length; i++)
        {
            if (i != galleryIdx)
            {
                galleryItems[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnThumbnailed(int galleryIdx)
    {
        scrollRect.horizontal = true;
        for (int i = 0; i < galleryItems.Length; i++)
        {
            if (i != galleryIdx)
            {
                galleryItems[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps one handler per item, however often
    /// the panel is toggled.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < galleryItems.Length; i++)
        {
            galleryItems[i].OnFullscreened += OnFullscreened;
            galleryItems[i].OnThumbnailed += OnThumbnailed;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < galleryItems.Length; i++)
        {
            galleryItems[i].OnFullscreened -= OnFullscreened;
            galleryItems[i].OnThumbnailed -= OnThumbnailed;
        }
    }
}
