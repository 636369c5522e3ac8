/*
 * Drives the town map: seven location buttons send the player to scenes through
 * Helper.TransitionPixel, and most trips cost one energy. The menu, status and stats buttons open
 * their popups. ClickBtn records the chosen location in the shared Data state before it checks
 * energy, so the scene loaded next can read it. Map music restarts whenever a transition completes
 * while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.TransitionKit;
using System.Collections.Generic;

public class Map : MonoBehaviour
{
    public Button menu;
    public Button status;
    public Button statsBtn;
    public StatsWindow statsWindows;
    public GameObject menuPanel;
    public PlayerStatHUD playerStat;
    public ConfirmPanel dialogOk;
    public List<Button> locBtns = new List<Button>(7);
    void Start()
    {
        for (int i = 0; i < 7; i++)
        {
            // Copies the loop index so each closure keeps its own location rather than the final
            // value of i.
            var locI = i;
            locBtns[i].onClick.AddListener(delegate ()
            {
                AudioManager.instance.PlaySfx(AudioManager.SFXOk);
                ClickBtn(locI);
            });
        }

        menu.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            Helper.InPopUp(menuPanel.GetComponent<CanvasGroup>());
        });

        status.onClick.AddListener(delegate ()
        {
            AudioManager.instance.PlaySfx(AudioManager.SFXOk);
            playerStat.Init();
        });

        statsBtn.onClick.AddListener(delegate ()
        {
            statsWindows.RenderStats();
        });
    }

    private void ClickBtn(int locationIndex)
    {
        Data.CurrentActiveLocationIdx = locationIndex;
        if (Data.CurrentSaveGameData.energy >= 1)
        {
            // Indices 0 to 2 cost one energy and load scene index + 2, so location 1 opens scene
            // 3; indices 3 to 5 cost one energy and share scene 6 with the spot reset to 0.
            if (Data.CurrentActiveLocationIdx > 2)
            {
                if (Data.CurrentActiveLocationIdx == 6)
                {
                    //To Room
                    Helper.TransitionPixel(5);
                }
                else
                {
                    Data.CurrentSaveGameData.energy--;
                    Data.CurrentSpotIndex = 0;
                    //From Home to outdoor
                    Helper.TransitionPixel(6);
                }
            }
            else
            {
                Data.CurrentSaveGameData.energy--;
                Helper.TransitionPixel(locationIndex + 2);
                
            }
        }
        else
        {
            // With no energy left, only location 6 still works, and it leads to scene 5 without
            // spending energy.
            if (Data.CurrentActiveLocationIdx == 6)
            {
                Helper.TransitionPixel(5);
            }
            else
            {
                dialogOk.ShowConfirm("Insufficent energy, you can only sleep right now");
            }
        }
    }

    void OnTransitionComplete()
    {
        AudioManager.instance.PlayBGM(AudioManager.BGMMap);
    }
    void OnEnable()
    {
        TransitionKit.onTransitionComplete += OnTransitionComplete;
    }

    void OnDisable()
    {
        TransitionKit.onTransitionComplete -= OnTransitionComplete;
    }
}
