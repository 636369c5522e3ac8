/*
 * One gallery picture that toggles between a thumbnail and full screen when clicked, once
 * unlocked. It raises events with its slot index so Gallery can hide the other items and lock
 * scrolling. The original rotation and position are captured in Start and restored when it returns
 * to a thumbnail.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GalleryItem : MonoBehaviour {

    public Button btn;
    public Image img;
    public Image imgLock;
    public Image frameImg;
    public RectTransform rectTrans;

    [HideInInspector]
    public int index;

    private Quaternion _prevRotation;
    private Vector2 _prevAnchoredPos;
    /// <summary>
    /// Defaults to Locked, the first enum value; the click handler has no Locked case, so clicks do
    /// nothing until Unlock runs.
    /// </summary>
    private Stat _stat;

    private readonly Vector2 _fullsize = new Vector2(960, 640);
    /// <summary>
    /// A quarter of the full-screen size on each side.
    /// </summary>
    private Vector2 _thumbSize = new Vector2(240, 160);
    /// <summary>
    /// Scale and offset inset the picture inside its frame in thumbnail mode.
    /// </summary>
    private readonly Vector3 _imgLocalScale = new Vector3(0.95f, 0.95f);
    private readonly Vector2 _imgAnchoredPos = new Vector2(5, -5);

    private enum Stat { Locked, Thumbnail, Fullscreen};

    public event Action<int> OnFullscreened;
    public event Action<int> OnThumbnailed;

    private void Start()
    {
        _prevRotation = rectTrans.rotation;
        _prevAnchoredPos = rectTrans.anchoredPosition;

        btn.onClick.AddListener(() => {

            switch (_stat)
            {
                case Stat.Thumbnail:
                    rectTrans.sizeDelta = _fullsize;
                    rectTrans.rotation = Quaternion.identity;
                    rectTrans.anchoredPosition = Vector2.zero;

                    // Alpha 0 hides the frame while the picture fills the screen.
                    frameImg.color = new Color(1,1,1,0);
                    img.rectTransform.sizeDelta = _fullsize;
                    img.rectTransform.localScale = Vector3.one;
                    img.rectTransform.anchoredPosition = Vector2.zero;
                    _stat = Stat.Fullscreen;

                    if (OnFullscreened != null)
                    {
                        OnFullscreened(index);
                    }
                    break;

                case Stat.Fullscreen:
                    rectTrans.sizeDelta = _thumbSize;
                    rectTrans.rotation = _prevRotation;
                    rectTrans.anchoredPosition = _prevAnchoredPos;

                    frameImg.color = new Color(1,1,1,1);
                    img.rectTransform.sizeDelta = _thumbSize;
                    img.rectTransform.localScale = _imgLocalScale;
                    img.rectTransform.anchoredPosition = _imgAnchoredPos;
                    _stat = Stat.Thumbnail;

                    if (OnThumbnailed != null)
                    {
                        OnThumbnailed(index);
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Loads the sprite from Resources by path, shows it in full colour, hides the lock icon and
    /// makes the item clickable.
    /// </summary>
    public void Unlock(string path) {
        img.color = Color.white;
        img.sprite = Resources.Load<Sprite>(path);
        imgLock.gameObject.SetActive(false);
        _stat = Stat.Thumbnail;
    }
}
