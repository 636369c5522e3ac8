/*
 * Runs the player's room: buttons open the status, menu and inventory popups, fade to scenes 7 and
 * 8, or go to scene 1 when energy remains. Sleeping autosaves and advances the in-game day. It
 * then picks from the shared save data where the day starts: the ending, a calendar event, a date,
 * an affection talk or scene 1. Music 4 plays whenever a transition finishes while the room is
 * enabled. Each new day also brings a text from one of the heroines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Room : MonoBehaviour
{
    public Button sleepBtn;
    public Button komputerBtn;
    public Button inventoryBtn;
    public Button cellphoneBtn;
    public Button statusBtn;
    public Button menuBtn;
    public Button goToMapBtn;
    public Button gameStatsBtn;
    public StatsWindow statsWindow;
    public GameObject menuPanel;
    public GameObject statusPanel;
    public InventoryPanel invPanel;
    public ConfirmPanel confirmPanel;
    public Image bg;
    private const string _insufficentNote = "Insufficent energy, you can only sleep right now";

    void Start()
    {
        sleepBtn.onClick.AddListener(delegate ()
        {
            ClickSleep();
        });
        statusBtn.onClick.AddListener(delegate ()
        {
            statusPanel.GetComponent<PlayerStatHUD>().Init();
        });
        menuBtn.onClick.AddListener(delegate ()
        {
            Helper.InPopUp(menuPanel.GetComponent<CanvasGroup>());
        });
        komputerBtn.onClick.AddListener(delegate ()
        {
            Helper.TransitionFade(.5f, 7);
        });
        cellphoneBtn.onClick.AddListener(delegate ()
        {
            Helper.TransitionFade(.5f, 8);
        });
        inventoryBtn.onClick.AddListener(delegate ()
        {
            Helper.InPopUp(invPanel.gameObject.GetComponent<CanvasGroup>());
        });
        goToMapBtn.onClick.AddListener(delegate ()
        {
            ClickGoToMapBtn();
        });
        gameStatsBtn.onClick.AddListener(delegate ()
        {
            statsWindow.RenderStats();
        });

        // Swaps to background 8 when the player arrives with no energy left.
        if(Data.CurrentSaveGameData.energy<1)
        {
            bg.sprite = Resources.Load<Sprite>(Database.Instance.backgrounds[8]);
        }
    }

    void ClickSleep()
    {
        Data.CurrentSaveGameData.isPlayedGame = false;

        // The autosave is written before the day advances, so it holds the state from before this
        // sleep.
        GlobalHelper.Instance.SaveData(Data.CurrentSaveGameData, Data.AutoSavePath);

        // Unspent energy pushes the heroine appearance index ahead: with 1 energy left it rises by
        // 1, with none it stays.
        Data.CurrentSaveGameData.heroineApperanceIndex += Data.CurrentSaveGameData.energy;
        Data.CurrentSaveGameData.inGameDate.Forward();

        
        //Go To IN GAME DATE CALENDAR ITEM EVENT. GO TO TALK MANAGER else spot else OUTSIDEHOME
        if (Data.CurrentSaveGameData.inGameDate.isTimelineFinish)
        {
            Data.Talk_Type = TalkType.Ending;
            Helper.TransitionPixel(6);
        }
        else
        {
            // A new day gives 2 energy, or 1 when money is below 1.
            Data.CurrentSaveGameData.energy = Constant.MaxEnergy;
            //Reduce Energy if player has no money left.
            if (Data.CurrentSaveGameData.money < 1)
            {
                Data.CurrentSaveGameData.energy--;
            }

            // Each new day brings a text from one of the heroines to the cellphone's inbox.
            Data.CurrentSaveGameData.heroines[Random.Range(0, 3)].sentTextIdxs.Add(Random.Range(0, SmsPanel.TextMessages.Length));

            // The event id at the new appearance index picks the branch: 1 to 14 start a calendar
            // talk in scene 6, 15 and above go to scene 1 as a calendar event, and 0 or below
            // falls through to appointments and affection.
            Data.currEventIdx = Database.Instance.eventIds[Data.CurrentSaveGameData.heroineApperanceIndex];

            if (Data.currEventIdx > 0 && Data.currEventIdx < 15)
            {
                // A calendar event takes the day, so any pending date appointment is postponed.
                if (Data.CurrentSaveGameData.datingAppointmentData != null)
                {
                    Data.CurrentSaveGameData.datingAppointmentData.Postpone();
                }

                Data.Talk_Type = TalkType.CalendarEvent;
                Helper.TransitionPixel(6);
            }
            else if (Data.currEventIdx > 14)
            {
                if (Data.CurrentSaveGameData.datingAppointmentData != null)
                {
                    Data.CurrentSaveGameData.datingAppointmentData.Postpone();
                }
                Data.Talk_Type = TalkType.CalendarEvent;
                Helper.TransitionPixel(1);
            }
            else if (Data.CurrentSaveGameData.GetDatingAppointmentStatus())
            {
                // Scene 9 opens when GetDatingAppointmentStatus is true; otherwise a heroine index
                // above -1 starts an affection talk, else the day starts in scene 1.
                Helper.TransitionPixel(9);
            }
            else if (Data.CurrentSaveGameData.GetHeroineIndexForAffection() > -1)
            {
                Data.Talk_Type = TalkType.Affection;
                Helper.TransitionPixel(6);
            }
            else
            {
                Helper.TransitionPixel(1);
            }
        }
    }

    void ClickGoToMapBtn()
    {
        // Unlike the map's location 6, leaving the room needs at least 1 energy.
        if (Data.CurrentSaveGameData.energy >= 1)
        {
            Helper.TransitionPixel(1);
        }
        else
        {
            confirmPanel.ShowConfirm(_insufficentNote);
        }
    }

    void OnTransitionComplete()
    {
        AudioManager.instance.PlayBGM(AudioManager.BGMKamar);
    }
    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled room does not change the music.
        Prime31.TransitionKit.TransitionKit.onTransitionComplete += OnTransitionComplete;
    }

    void OnDisable()
    {
        Prime31.TransitionKit.TransitionKit.onTransitionComplete -= OnTransitionComplete;
    }
}
