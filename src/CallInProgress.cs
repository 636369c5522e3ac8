/*
 * Runs a phone call with one heroine. Call shows her name and avatar, dials for a random 1 to 4
 * seconds, fades in the talk box, starts the dialogue and then updates a call timer every second
 * until the call ends. Talk types each line and waits for the next button, which drives a small
 * talk state. After the last line, EndTalk acts on _callState: a first call ends in the date
 * question, "yes" plays the request dialogue, the heroine's answer depends on the save data, and
 * after that answer the state resets and the panel slides away.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Animation;

public class CallInProgress : MonoBehaviour
{
    public Text statusLabel;
    public Text nameLabel;
    public Text speakerName;
    public RectTransform rectTrans;
    public CanvasGroup talkBox;
    public Button nextBtn;
    public Typer typer;
    public AskForDate askForDate;
    public CanvasGroup askForDateCanvGrp;
    public Image avatar;
    public Button callBtn;
    public Button phoneBackBtn;

    /// <summary>
    /// Set by CallPanel before Call starts; it indexes both the save's heroines and
    /// Cellphone.avatarSpritePaths.
    /// </summary>
    [HideInInspector]
    public int heroineIdx;

    /// <summary>
    /// These values are cast to int and passed to the database to pick the dialogue set, so their
    /// order matters.
    /// </summary>
    private enum CallState { FirstCall, DateRequest, DateResponseOk, DateResponseRejected }
    private enum TalkStat { Typing, Skipped, Nexted }

    private bool _isCalling;
    
    private CallState _callState;
    private TalkStat _talkState;

    private WaitForSeconds _w1 = new WaitForSeconds(1);

    /// <summary>
    /// Starts at 1 so the first tick, one second in, shows 00:00:01; HangUpCall resets it to 1.
    /// </summary>
    private int _seconds = 1;

    void Start()
    {
        nextBtn.onClick.AddListener(() =>
        {
            // While a line is typing, the first press skips to the full text; Talk itself sets
            // Skipped once typing ends, so one press after that moves to Nexted and releases the
            // waiting loop.
            switch (_talkState)
            {
                case TalkStat.Typing:
                    _talkState = TalkStat.Skipped;
                    typer.SkipType();
                    break;
                case TalkStat.Skipped:
                    _talkState = TalkStat.Nexted;
                    break;
                case TalkStat.Nexted:
                    _talkState = TalkStat.Typing;
                    break;
                default:
                    break;
            }
        });

        // "No" closes the question, fades the talk box out and hangs up only after the fade
        // completes.
        askForDate.noBtn.onClick.AddListener(
            () =>
            {
                Helper.OutPopUp(askForDateCanvGrp);
                Helper.Fade(talkBox, 1, 0, 0.5f)
                    .setOnComplete(() =>
                    {
                        HangUpCall();
                        talkBox.gameObject.SetActive(false);
                    });
            });

        askForDate.yesBtn.onClick.AddListener(
            () =>
            {
                // Setting DateRequest before Talk starts makes EndTalk treat the end of this
                // dialogue as the request and choose the answer.
                _callState = CallState.DateRequest;
                Helper.OutPopUp(askForDateCanvGrp);
                StartCoroutine(Talk(Database.Instance.GetPhoneCallAskDateTalkDatas()));
                callBtn.interactable = false;
            });
    }

    public IEnumerator Call()
    {
        nameLabel.text = Constant.CharsName[
            Data.CurrentSaveGameData.heroines[heroineIdx].charNameIndex];

        avatar.sprite = Resources.Load<Sprite>(Cellphone.avatarSpritePaths[heroineIdx]);

        statusLabel.text = "Dialing...";

        // Random.Range with int bounds excludes the upper bound, so the dialing wait is 1 to 4
        // whole seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 5));

        _isCalling = true;

        statusLabel.text = "00:00:00";
        talkBox.gameObject.SetActive(true);

        // The dialogue starts only when the fade-in completes, while the timer loop below is
        // already running.
        Helper.Fade(talkBox, 0, 1, 0.5f)
            .setOnComplete(() =>
            {
                StartCoroutine(Talk(Database.Instance.GetPhoneCallTalkDatas(heroineIdx, (int)_callState)));
            });

        // Runs until HangUpCall clears _isCalling; for example, after 65 ticks the label reads
        // 00:01:05.
        while (_isCalling)
        {
            yield return _w1;

            statusLabel.text = RenderTime();

            _seconds++;
        }
    }

    private IEnumerator Talk(TalkData[] talks)
    {
        WaitForSeconds w03 = new WaitForSeconds(0.3f);

        for (int i = 0; i < talks.Length; i++)
        {
            // A speaker index of 12 is replaced by the called heroine's own name index, and the
            // array element is overwritten in place.
            if (talks[i].charNameIndex == 12)
            {
                talks[i].charNameIndex = Data.CurrentSaveGameData.heroines[heroineIdx].charNameIndex;
            }

            // Lines spoken by index 4 are shown in yellow, and the colour is reset to white after
            // the line.
            if (talks[i].charNameIndex == 4)
            {
                speakerName.color = Color.yellow;
            }

            speakerName.text = Constant.CharsName[talks[i].charNameIndex];
            typer.msg = talks[i].word;
            
            _talkState = TalkStat.Typing;
            yield return StartCoroutine(typer.TypeIn());
            _talkState = TalkStat.Skipped;

            // Polls every 0.3 seconds until the next button moves the state to Nexted.
            while (_talkState != TalkStat.Nexted)
            {
                yield return w03;
            }

            if (speakerName.color == Color.yellow)
            {
                speakerName.color = Color.white;
            }

            // EndTalk may start another Talk coroutine, which then runs its own lines from the
            // first.
            if (i == talks.Length - 1)
            {
                EndTalk();
            }
        }
    }

    private string RenderTime()//return HH:mm:ss
    {
        // Hours is the hour component only, so 3725 seconds shows 01:02:05 and 90000 seconds shows
        // 01:00:00.
        var t = TimeSpan.FromSeconds(_seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
    }

    private void EndTalk()
    {
        switch (_callState)
        {
            case CallState.FirstCall:
                askForDate.InitText(Constant.CharsName[
                    Data.CurrentSaveGameData.heroines[heroineIdx].charNameIndex]);
                Helper.InPopUp(askForDateCanvGrp);
                break;

            case CallState.DateRequest:
                // On success, an appointment is stored with this heroine and the date returned by
                // GetNextWeekDate(2).
                if (Data.CurrentSaveGameData.IsCanDate(heroineIdx))
                {
                    _callState = CallState.DateResponseOk;
                    Data.CurrentSaveGameData.datingAppointmentData = new DatingAppointmentData(
                        heroineIdx,
                        Data.CurrentSaveGameData.inGameDate.GetNextWeekDate(2));
                }
                else
                {
                    _callState = CallState.DateResponseRejected;
                }

                // The reply dialogue is picked by the new state, and its end comes back here
                // through the Ok or Rejected case.
                StartCoroutine(Talk(Database.Instance.GetPhoneCallTalkDatas(heroineIdx, (int)_callState)));
                
                break;

            case CallState.DateResponseOk:
            case CallState.DateResponseRejected:
                // Resetting to FirstCall makes the next call start with the first-call dialogue
                // again.
                _callState = CallState.FirstCall;

                Helper.Fade(talkBox, 1, 0, 0.5f)
                    .setOnComplete(() =>
                    {
                        talkBox.gameObject.SetActive(false);
                        HangUpCall();
                    });

                break;

            default:
                break;
        }
    }

    public void HangUpCall()
    {
        _isCalling = false;

        // Slides the panel down off-screen, then clears the timer and text and restores the
        // phone's back button once the move completes.
        LeanTween.move(rectTrans, new Vector2(257.5f, -528), 0.5f)
            .setEase(LeanTweenType.easeOutQuint)
            .setOnComplete(() =>
            {
                rectTrans.gameObject.SetActive(false);
                _seconds = 1;
                typer.SetTextComp("");
                phoneBackBtn.gameObject.SetActive(true);
            });
    }
}
