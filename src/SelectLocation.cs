/*
 * The date's location map: one button per location of Data.Locations' first six groups. A click
 * keeps the spot's background in currBgIdx, hides the map and runs a transition, whose completion
 * moves the date on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLocation : MonoBehaviour {
    public List<Button> locBtns = new List<Button>(6);

    [HideInInspector]
    public int currBgIdx;

    public void Init() {
        gameObject.SetActive(true);
        for (int i = 0; i < locBtns.Count; i++) {
            int bgIdx = Data.Locations[i].locations[0].bgIndex;
            locBtns[i].onClick.RemoveAllListeners();
            locBtns[i].onClick.AddListener(() => {
                currBgIdx = bgIdx;
                gameObject.SetActive(false);
                Helper.TransitionPixel(-1);
            });
        }
    }

    public int CalculateDateAffectionPerLocation(int heroineIdx) {
        Heroine heroine = Data.CurrentSaveGameData.heroines[heroineIdx];
        if (System.Array.IndexOf(heroine.favouriteLocIdxs, currBgIdx) > -1) {
            return Constant.DateAffectionPerFavouriteLoc;
        }
        if (System.Array.IndexOf(heroine.neutralLocIdxs, currBgIdx) > -1) {
            return Constant.DateAffectionPerNeutralLoc;
        }
        return Constant.DateAffectionPerDislikeLoc;
    }
}
