/*
 * Shows which gallery page is active by switching marker images between the on and off sprites
 * loaded from Resources.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PageMarker : MonoBehaviour
{
    public Image[] markers = new Image[3];

    public void SetPage(int pageIndex)
    {
        for (int i = 0; i < markers.Length; i++)
        {
            if (i != pageIndex)
            {
                if (markers[i].sprite.name.Equals("gallery_mark_on"))
                {
                    Sprite off = Resources.Load<Sprite>("ui/gallery/gallery_mark_off");
                    markers[i].sprite = off;
                    // Stops after the first other marker found on, so one earlier highlight is
                    // cleared per call; pageIndex must lie within markers.
                    break;
                }
            }
        }

        Sprite on = Resources.Load<Sprite>("ui/gallery/gallery_mark_on");
        markers[pageIndex].sprite = on;
    }
}
