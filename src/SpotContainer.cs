/*
 * Each listed button, when clicked, stores its own list index in Data.CurrentSpotIndex and then
 * calls Helper.TransitionPixel(6).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpotContainer : MonoBehaviour {
    public int LocationId;
    public List<Button> buttons = new List<Button>();

    private void Start() {
        int max = buttons.Count;
        for (int i = 0; i < max; i++) {
            // Copied on each pass so that every listener keeps its own index.
            int locI = i;
            buttons[i].onClick.AddListener(()=>{
                ClickSpot(locI);
            });
        }
    }

    private void ClickSpot(int spotIndex) {
        Data.CurrentSpotIndex = spotIndex;
        Helper.TransitionPixel(6);
    }
}
