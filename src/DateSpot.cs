/*
 * Drives one dialogue scene from the shared save data. Start reads Data.Talk_Type and launches the
 * matching TalkBox coroutine for a prologue, calendar event, affection event, casual encounter or
 * ending, changing heroine affection and heroineApperanceIndex along the way. TalkBox then calls
 * back through the events subscribed in OnEnable. onTalkEnded reaches OnEndTalk, which advances
 * the talk type and either leaves the scene or offers stat training. onChangeBg and onFirstBgInit
 * queue a background swap that OnTransitionComplete applies once a TransitionKit transition
 * finishes. When several heroines share a spot, ChooseDialog collects the pick and hands it to
 * InitDataCasualAfterChooseHeroine.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.TransitionKit;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class DateSpot : MonoBehaviour
{
    /// <summary>
    /// Portrait slots passed to every TalkBox.Talk call; Start hides indices 0 to 2, so the array
    /// needs at least three entries.
    /// </summary>
    public SpriteContainer[] spritesContainer = new SpriteContainer[3];
    [Header("TalkBox")]
    public TalkBox talkBox;

    [Header("Other")]
    public Image bg;
    public LevelingStatBox levellingStatBox;
    public Button skipDebug;
    public ChooseDialog chooseDialog;
    public Button gameStatBtn;
    public StatsWindow statsWindows;
    public HUD hud;

    /// <summary>
    /// Background index that OnTransitionComplete and InitDataCasualAfterChooseHeroine apply;
    /// InitCasualTalk seeds it from the current spot and OnChangeBg or OnFirstBgInit overwrite it.
    /// </summary>
    private int _newBgIdx = 0;
    /// <summary>
    /// Set when a casual talk ran as a monologue because no heroine stands at the spot; OnEndTalk
    /// then offers stat training and clears it.
    /// </summary>
    private bool _isEmptySpot = false;

    // 0: best heroine
    // 1: ending response
    private int[] _heroineIdxEndingResponse = null;


    /// <summary>
    /// Heroine whose affection event is playing, kept so OnEndTalk can raise her relationship;
    /// stays -1 outside affection talks.
    /// </summary>
    private int _heroineAffectionIdx = -1;


    /// <summary>
    /// Tells OnTransitionComplete whether the finished transition should also swap background and
    /// music; it is set back to None after each swap.
    /// </summary>
    private EndTransitionMode _endTransitionMode = EndTransitionMode.None;

    private enum EndTransitionMode
    {
        None = 0,
        ChangeBg = 1
    }

    private void Start()
    {
        // Portraits start hidden; SpriteContainer.InitBody reactivates a slot when a body is
        // assigned to it.
        for (int i = 0; i < 3; i++)
        {
            spritesContainer[i].gameObject.SetActive(false);
 
        }

        // The debug skip ends the current talk at once, running the same end-of-talk logic as a
        // finished dialogue.
        skipDebug.onClick.AddListener(() =>
        {
            OnEndTalk();
        });

        gameStatBtn.onClick.AddListener(()=>
        {
            statsWindows.RenderStats();
        });

        switch (Data.Talk_Type)
        {
            case TalkType.Prolog:
                StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForProlog(), spritesContainer));

                break;
            case TalkType.CalendarEvent:
                // The current appearance index selects which calendar event this is, through the
                // database's eventIds table.
                EventDate ed = Constant.EventDates[Database.Instance.eventIds[Data.CurrentSaveGameData.heroineApperanceIndex]];

                int eventInitiatorIdx = UnityEngine.Random.Range(0,2);
                if(ed.type == CalendarEventType.Personal)
                {
                    // No fixed heroine: the event goes to whoever has the most affection. The
                    // first pass finds the maximum, the second gathers every heroine tied at it,
                    // and the shuffle breaks ties at random; e.g. affections 300, 500, 500 give a
                    // coin flip between heroines 1 and 2.
                    if(ed.activeHeroineIdx < 0)
                    {
                        int heroineChoosenIdx = 0, bigestAffection = 0;
                        for(int i = 0; i < 3; i++)
                        {
                            if(Data.CurrentSaveGameData.heroines[i].affection > bigestAffection)
                            {
                                bigestAffection = Data.CurrentSaveGameData.heroines[i].affection;
                                heroineChoosenIdx = i;
                            }
                        }

                        List<int> heroineIdxs = new List<int>();
                        for(int i = 0; i < 3; i++)
                        {
                            if(Data.CurrentSaveGameData.heroines[i].affection == bigestAffection)
                            {
                                heroineIdxs.Add(i);
                            }
                        }

                        if(heroineIdxs.Count > 0)
                        {
                            heroineIdxs.Shuffle();
                            heroineChoosenIdx = heroineIdxs[0];
                        }

                        eventInitiatorIdx = heroineChoosenIdx;
                    }
                    else
                    {
                        // A fixed-heroine event only plays if her scheduled location and spot for
                        // this appearance index match where the player is; otherwise the talk type
                        // is rewritten to Casual, so OnEndTalk treats the scene as a casual talk.
                        if(Database.Instance.heroineLocationIdxs[Data.CurrentSaveGameData.heroineApperanceIndex][ed.activeHeroineIdx][0] == Data.CurrentActiveLocationIdx
                            && Database.Instance.heroineLocationIdxs[Data.CurrentSaveGameData.heroineApperanceIndex][ed.activeHeroineIdx][1] == Data.CurrentSpotIndex)
                        {
                            Data.CurrentSaveGameData.heroines[ed.activeHeroineIdx].AddAffection(Constant.AffectionPerPersonalCalendarEvent);
                            Data.CurrentSaveGameData.heroineApperanceIndex+=2;

                            StartCoroutine(talkBox.Talk(Database.Instance.GetCalendarEventTalkDatas(Data.currEventIdx, ed.activeHeroineIdx), spritesContainer));

                            // This break leaves the switch, so the shared += 2 after the if/else
                            // is not applied a second time.
                            break;
                        }
                        else
                        {
                            Data.Talk_Type = TalkType.Casual;
                            InitCasualTalk();
                            break;
                        }
                        
                    }
                    
                    // The chosen heroine gets +250 affection before her event dialogue starts.
                    Data.CurrentSaveGameData.heroines[eventInitiatorIdx].AddAffection(Constant.AffectionPerPersonalCalendarEvent);

                    StartCoroutine(talkBox.Talk(Database.Instance.GetCalendarEventTalkDatas(Data.currEventIdx, eventInitiatorIdx), spritesContainer));

                }
                else
                {

                    // Non-personal events are group scenes in which every heroine gains 100
                    // affection.
                    foreach (Heroine hr in Data.CurrentSaveGameData.heroines)
                    {
                        hr.AddAffection(Constant.AffectionPerGeneralCalendarEvent);
                    }

                    StartCoroutine(talkBox.Talk(Database.Instance.GetCalendarEventTalkDatas(Data.currEventIdx), spritesContainer));
                }
                // Event talks consume two appearance slots, while a casual talk consumes one in
                // InitCasualTalk.
                Data.CurrentSaveGameData.heroineApperanceIndex+=2;
                break;
            case TalkType.Affection:
                _heroineAffectionIdx = Data.CurrentSaveGameData.GetHeroineIndexForAffection();
                // The relationship enum value plus one picks the dialogue row, e.g. relationship 0
                // plays row 1; OnEndTalk then raises the relationship by one, so the next event
                // starts a row later.
                int startingRow = ((int)Data.CurrentSaveGameData.heroines[_heroineAffectionIdx].relationship) + 1;

                StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForAffectionEvent(_heroineAffectionIdx, startingRow), spritesContainer));
                Data.CurrentSaveGameData.heroineApperanceIndex+=2;
                break;
            case TalkType.Casual:
                InitCasualTalk();
                break;
        case TalkType.Ending:
                // The ending pair is computed once per instance and reused when OnEndTalk plays
                // the response part.
                if(_heroineIdxEndingResponse == null)
                {
                    _heroineIdxEndingResponse = Helper.CalculateEnding();
                }
                StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForEnding(_heroineIdxEndingResponse[0],(int)Data.Ending_Type), spritesContainer));
                break;
        }
    }

    private void InitCasualTalk()
    {
        // A casual talk defaults to the background assigned to the current spot.
        _newBgIdx = Data.Locations[Data.CurrentActiveLocationIdx].locations[Data.CurrentSpotIndex].bgIndex;

        List<int> possibleHeroines = new List<int>();
        // A heroine is present when her scheduled location and spot for the current appearance
        // index equal the player's.
        for (int i = 0; i < 3; i++)
        {
            if(Database.Instance.heroineLocationIdxs[Data.CurrentSaveGameData.heroineApperanceIndex][i][0] == Data.CurrentActiveLocationIdx &&
                Database.Instance.heroineLocationIdxs[Data.CurrentSaveGameData.heroineApperanceIndex][i][1] == Data.CurrentSpotIndex)
            {
                possibleHeroines.Add(i);
            }
        }

        // With two or more heroines present, the player picks through ChooseDialog, whose
        // onHeroineSelected event calls InitDataCasualAfterChooseHeroine later. One heroine goes
        // straight to her talk, and none gives a monologue.
        if(possibleHeroines.Count > 1)
        {
            chooseDialog.Init(possibleHeroines);
        }
        else if(possibleHeroines.Count > 0)
        {
            InitDataCasualAfterChooseHeroine(possibleHeroines[0]);
        }
        else
        {
            InitDataCasualAfterChooseHeroine(-1);
        }
        // The index advances right away, before any choice from the dialog has been made.
        Data.CurrentSaveGameData.heroineApperanceIndex += 1;
    }

    private void OnTransitionComplete()
    {
        // Only ChangeBg mode reacts, so transitions finishing in None mode leave background and
        // music untouched.
        switch(_endTransitionMode)
        {
            case EndTransitionMode.ChangeBg:
                AudioManager.instance.PlayBGM(AudioManager.BGMBg[_newBgIdx]);
                // The background sprite, the BGM entry and the gallery unlock check all use the
                // same _newBgIdx.
                bg.sprite = Resources.Load<Sprite>(Database.Instance.backgrounds[_newBgIdx]);
                GalleryData.Instance.CheckBgForUnlock(_newBgIdx);
                _endTransitionMode = EndTransitionMode.None;
                break;
        }
    }

    /// <summary>
    /// Clears every portrait slot through SpriteContainer.Reset.
    /// </summary>
    private void ResetSpriteContainer()
    {
        int len = spritesContainer.Length;
        for (int i = 0; i < len; i++)
        {
           spritesContainer[i].Reset();
        }
    }

    /// <summary>
    /// -1 means nobody is at the spot. A heroine talk is picked by her index, current relationship,
    /// background and a random variant from 0 to 2, and each such encounter adds 50 affection.
    /// </summary>
    private void InitDataCasualAfterChooseHeroine(int selectedHeroineIdx)
    {
        if(selectedHeroineIdx > -1)
        {
            StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForCasualEncounter(selectedHeroineIdx, (int)Data.CurrentSaveGameData.heroines[selectedHeroineIdx].relationship, _newBgIdx,UnityEngine.Random.Range(0,Constant.CasualEncounterRandomMax)), spritesContainer));
            Data.CurrentSaveGameData.heroines[selectedHeroineIdx].AddAffection(Constant.AffectionPerCasualEncounter);
        }
        else
        {
            StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForMonolog(_newBgIdx), spritesContainer));
            _isEmptySpot = true;
        }
        // The background is set directly here, without waiting for a transition.
        bg.sprite = Resources.Load<Sprite>(Database.Instance.backgrounds[_newBgIdx]);
    }

    /// <summary>
    /// Runs when TalkBox reports the end of a dialogue or the debug skip fires. Most branches
    /// switch to Casual and pixel-transition to scene 1; the ending branches chain the response
    /// talk or move to scene 10 or 0.
    /// </summary>
    private void OnEndTalk()
    {
        switch(Data.Talk_Type)
        {
            case TalkType.Prolog:
                Data.Talk_Type = TalkType.Casual;
                Helper.TransitionPixel(1);
                break;
            case TalkType.CalendarEvent:
                // Calendar and affection talks use up all remaining energy.
                Data.CurrentSaveGameData.energy = 0;
                Data.Talk_Type = TalkType.Casual;
                Debug.Log("energy: "+Data.CurrentSaveGameData.energy);
                Helper.TransitionPixel(1);
                break;
            case TalkType.Affection:
                Data.CurrentSaveGameData.energy = 0;
                
                Heroine hr = Data.CurrentSaveGameData.heroines[_heroineAffectionIdx];
                // The relationship enum is advanced one step, and the trigger flag is cleared so
                // the same affection event does not fire again.
                hr.relationship = hr.relationship + 1;
                Data.CurrentSaveGameData.heroines[_heroineAffectionIdx].isAffectionEventTrigger = false;

                Data.Talk_Type = TalkType.Casual;
                Helper.TransitionPixel(1);
                break;
            case TalkType.Casual:
                if (_isEmptySpot)
                {
                    // Monologue spots (location, spot) (0,0), (1,0) and (4,0) offer intelligence,
                    // charm or fitness training. The cost is rolled from a Constant range, and the
                    // offer only appears when money strictly exceeds it; otherwise, as at every
                    // other spot, the scene transitions to scene 1.
                    if(Data.CurrentActiveLocationIdx == 0 && Data.CurrentSpotIndex == 0)
                    {
                        int intelligenceMoney = UnityEngine.Random.Range(Constant.moneyForBelajar.min, Constant.moneyForBelajar.max);
                        if(Data.CurrentSaveGameData.money > intelligenceMoney)
                        {
                            LevelingStatBox learning = Instantiate(levellingStatBox, Vector3.zero, Quaternion.identity);
                            // Passing false to SetParent keeps the prefab's local layout instead
                            // of preserving its world position.
                            learning.gameObject.transform.SetParent(this.gameObject.transform,false);
                            learning.Init(hud, Constant.statOnBelajar,
                                "Learn","Teach","Learning ","Teaching ",
                                intelligenceMoney, Constant.gajiGuruLes,Data.CurrentSaveGameData.playerStat.intelligence, Constant.minIntelligenceForGuruLes);
                        }
                        else
                        {
                            Helper.TransitionPixel(1);
                        }

                    }
                    else if(Data.CurrentActiveLocationIdx == 1 && Data.CurrentSpotIndex == 0)
                    {
                        int charmMoney = UnityEngine.Random.Range(Constant.moneyForHangout.min, Constant.moneyForHangout.max);
                        if(Data.CurrentSaveGameData.money > charmMoney)
                        {
                            LevelingStatBox hangout = Instantiate(levellingStatBox, Vector3.zero, Quaternion.identity);
                            hangout.gameObject.transform.SetParent(this.gameObject.transform,false);
                            hangout.Init(hud, Constant.statOnHangout, 
                                "Hangout","Become MC","Hanging out ","Becoming MC ",
                                charmMoney, Constant.gajiMc,Data.CurrentSaveGameData.playerStat.charm, Constant.minCharmForMc);
                        }
                        else
                        {
                            Helper.TransitionPixel(1);
                        }
                     
                    }
                    else if (Data.CurrentActiveLocationIdx == 4 && Data.CurrentSpotIndex == 0)
                    {
                        int exeMoney = UnityEngine.Random.Range(Constant.moneyForOlahraga.min, Constant.moneyForOlahraga.max);
                        if(Data.CurrentSaveGameData.money > exeMoney)
                        {
                            LevelingStatBox exe = Instantiate(levellingStatBox, Vector3.zero, Quaternion.identity);
                            exe.gameObject.transform.SetParent(this.gameObject.transform,false);
                            exe.Init(hud, Constant.statOnOlahraga, "Excercise","Coach","Excercising ","Coaching ",
                                exeMoney, Constant.gajiPelatih,Data.CurrentSaveGameData.playerStat.fitness, Constant.minFitnessForPelatih);
                        }
                        else
                        {
                            Helper.TransitionPixel(1);
                        }
                    }
                    else
                    {
                        Helper.TransitionPixel(1);
                    }
                    
                    // Blanks out the finished monologue, so the talk box stays empty while the
                    // offer or the transition shows.
                    talkBox.speakerName.text = String.Empty;
                    talkBox.typer.SetTextComp(" ");

                    _isEmptySpot = false;
                }
                else
                {
                    Helper.TransitionPixel(1);
                }

                break;

            case TalkType.Ending:
                // Ending talks chain. Question is followed by the precomputed response, read from
                // _heroineIdxEndingResponse[1] and cast to EndingType. Decline and Accept move to
                // scene 10, and Epilog resets the talk and ending types before loading scene 0.
                switch(Data.Ending_Type)
                {
                    case EndingType.Question:
                        Data.Ending_Type = (EndingType)_heroineIdxEndingResponse[1];
                        StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForEnding(_heroineIdxEndingResponse[0],(int)Data.Ending_Type), spritesContainer));
                        break;
                    case EndingType.Decline:
                        Data.Ending_Type = EndingType.Decline;
                        Helper.TransitionPixel(10);
                        break;
                    case EndingType.Accept:
                        Data.Ending_Type = EndingType.Accept;
                        Helper.TransitionPixel(10);
                        break;
                    case EndingType.Epilog:
                        Data.Talk_Type = TalkType.Prolog;
                        Data.Ending_Type = EndingType.Question;
                        Helper.TransitionPixel(0);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Called by TalkBox mid-dialogue. It starts a pixel transition that loads no scene, and
    /// OnTransitionComplete swaps in bgIdx when that transition ends.
    /// </summary>
    private void OnChangeBg(int bgIdx)
    {
        Helper.TransitionPixel(-1);
        _newBgIdx = bgIdx;
        _endTransitionMode = EndTransitionMode.ChangeBg;
    }

    /// <summary>
    /// Queues a background without starting a transition; the swap happens on the next completion
    /// TransitionKit reports.
    /// </summary>
    private void OnFirstBgInit(int bgIdx)
    {
        _endTransitionMode = EndTransitionMode.ChangeBg;
        _newBgIdx = bgIdx;
    }

    /// <summary>
    /// Each subscription is paired with an unsubscribe in OnDisable. TransitionKit's event is
    /// reached through the class, so a subscription left in place would keep calling into this
    /// object after it is disabled.
    /// </summary>
    private void OnEnable()
    {
        TransitionKit.onTransitionComplete += OnTransitionComplete;
        talkBox.onTalkEnded += OnEndTalk;
        talkBox.onChangeBg += OnChangeBg;
        talkBox.onFirstBgInit += OnFirstBgInit;
        chooseDialog.onHeroineSelected += InitDataCasualAfterChooseHeroine;
    }

    private void OnDisable()
    {
        TransitionKit.onTransitionComplete -= OnTransitionComplete;
        talkBox.onTalkEnded -= OnEndTalk;
        talkBox.onChangeBg -= OnChangeBg;    
        talkBox.onFirstBgInit -= OnFirstBgInit;  
        chooseDialog.onHeroineSelected -= InitDataCasualAfterChooseHeroine;      
    }
}
