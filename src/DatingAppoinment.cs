/*
 * Runs a date scene as a state machine held in _datingState. Completed screen transitions and
 * ended talks advance it through get ready, monologue, location map, location prologue, then the
 * date menu. From the menu, chat, ask and gift each add to the EndDate score and run a talk that
 * returns to the menu, and each button works once per date. Ending the date turns the score into
 * affection saved on the heroine and leaves through a pixel transition.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DatingAppoinment : MonoBehaviour {

    enum DatingState {
        GetReadyFromRoom,
        Monolog,
        Map,
        LocationProlog,
        Menu,
        Chat,
        Ask,
        Answered,
        Gift,
        EndDate,
    }

    /// <summary>
    /// Chat talks are picked from 0 to 9, since Random.Range excludes the upper int bound.
    /// </summary>
    private const int randomChatLength = 10;
    /// <summary>
    /// Ask talks are picked from 4 to 13; the upper value is exclusive.
    /// </summary>
    private const int randomAskStartIdx = 4;
    private const int randomAskLengthIdx = 14;

    public Image bg;

    public HeroineMenuAvatar heroineMenuAvatar;

    [Header("Location Map")]
    public SelectLocation selectLocation;

    [Header("TalkBox")]
    public CanvasGroup talkBoxCanvsGrp;
    public TalkBox talkBox;

    [Header("Dating Menu")]
    public CanvasGroup datingMenuCanvGrp;
    public Button chatBtn;
    public Button askBtn;
    public Button giftBtn;
    public Button endDateBtn;
    public AnalogProgressBar dateAffectionMeter;

    [Header("Ask Quiz")]
    public QuizAsk quizAsk;

    [Header("Gift Item")]
    public GiftPanel giftPanel;
    public ConfirmPanel confirmGift;

    private int _heroineIdx;
    private DatingState _datingState;
    /// <summary>
    /// Accumulates the date score from the location, chat, quiz answers and gifts.
    /// </summary>
    private EndDate _endDate = new EndDate();

    /// <summary>
    /// Set by a gift click and read again after the confirm and the fade, so it must persist across
    /// those callbacks.
    /// </summary>
    private int _clickedShopItemIdx = -1;
    private int _giftType = -1;

    void Start() {
        chatBtn.onClick.AddListener(ClickChatBtn);
        askBtn.onClick.AddListener(ClickAskBtn);
        giftBtn.onClick.AddListener(ClickGiftBtn);
        endDateBtn.onClick.AddListener(ClickEndDateBtn);

        // The heroine index is read here and the appointment data cleared right after, so it is
        // consumed once per scene.
        _heroineIdx = Data.CurrentSaveGameData.datingAppointmentData.heroineIndex;
        giftPanel.SetGiftItems(Data.CurrentSaveGameData.inventoryCount);

        Data.CurrentSaveGameData.datingAppointmentData = null;
    }

    void StartTalk(TalkData[] talks, QuizAsk quizAsk = null) { 
        talkBoxCanvsGrp.gameObject.SetActive(true);
        Helper.Fade(talkBoxCanvsGrp, 0, 1, 0.5f).setOnComplete(() => {
            // The talk starts only after the fade-in finishes; speaker slot 0 gets no sprite and
            // slot 1 the heroine's.
            StartCoroutine(talkBox.Talk(talks, new SpriteContainer[] { null, heroineMenuAvatar.sprContainer }, quizAsk));
        });
    }

    void OnEndTalk() { 
        switch (_datingState) {
            // An ask takes two talks: the question, then a reply chosen by the answer index the
            // quiz recorded; when the reply ends the Answered case returns to the menu.
            case DatingState.Ask:
                _datingState = DatingState.Answered;
                StartCoroutine(talkBox.Talk(Database.Instance.GetTalkDatasForDateAppoinmentAsk(_heroineIdx, quizAsk.answerIdx), new SpriteContainer[] { null, heroineMenuAvatar.sprContainer }));
                break;
            case DatingState.Chat: case DatingState.Answered: case DatingState.Gift:
                Helper.Fade(talkBoxCanvsGrp, 1, 0, 0.5f).setOnComplete(OnEndTalkAndThenShowMenu);
                break;
            // Ending the date leaves through TransitionPixel(1) without fading the talk box first.
            case DatingState.EndDate:
                Helper.TransitionPixel(1);
                break;
            // The monologue and location prologue end through TransitionPixel(-1), whose
            // completion lands in onTransitionComplete.
            default:
                Helper.Fade(talkBoxCanvsGrp, 1, 0, 0.5f).setOnComplete(OnEndTalkAndThenTransition);
                break;
        }
    }

    void OnEndTalkAndThenTransition() {
        talkBoxCanvsGrp.gameObject.SetActive(false);
        Helper.TransitionPixel(-1);
    }

    void OnEndTalkAndThenShowMenu() {
        talkBoxCanvsGrp.gameObject.SetActive(false);
        ShowDateMenu();
    }

    /// <summary>
    /// Each completed screen transition advances the pre-menu part of the date by one state.
    /// </summary>
    void onTransitionComplete() {
        switch(_datingState) {
            case DatingState.GetReadyFromRoom:
                _datingState = DatingState.Monolog;
                StartTalk(new TalkData[] { new TalkData(4, "Today I have a date with " + Constant.CharsName[Data.CurrentSaveGameData.heroines[_heroineIdx].charNameIndex] + ", I should get ready") });
                break;
            case DatingState.Monolog:
                _datingState = DatingState.Map;
                selectLocation.Init();
                break;
            // Leaving Map adds the chosen location's score once, before its prologue talk.
            case DatingState.Map:
                _datingState = DatingState.LocationProlog;
                bg.sprite = Resources.Load<Sprite>(Database.Instance.backgrounds[selectLocation.currBgIdx]);
                _endDate.dateAffection += selectLocation.CalculateDateAffectionPerLocation(_heroineIdx);
                StartTalk(Database.Instance.GetTalkDatasForDateAppoinmentLocation(_heroineIdx, selectLocation.currBgIdx));
                break;
            case DatingState.LocationProlog:
                // ShowDateMenu sets Menu, so later transitions match no case here.
                ShowDateMenu();
                break;
        }
    }

    LTDescr HideDateMenu() {
        // Blocks clicks at once so no second button fires during the half-second fade; the
        // returned tween lets callers chain the next step.
        datingMenuCanvGrp.interactable = false;
        heroineMenuAvatar.Hide();
        return Helper.Fade(datingMenuCanvGrp, 1, 0, 0.5f);
    }

    void ShowDateMenu() {
        _datingState = DatingState.Menu;
        heroineMenuAvatar.Init(_heroineIdx, _endDate.GetFaceExpressionFromDateAffection());
        datingMenuCanvGrp.gameObject.SetActive(true);
        Helper.Fade(datingMenuCanvGrp, 0, 1, 0.5f).setOnComplete(() => {
            // The meter moves only once the menu is visible; a score of 60 gives 0.6, about -105
            // degrees.
            dateAffectionMeter.UpdateValue(_endDate.dateAffection / 100f);
            datingMenuCanvGrp.interactable = true;
        });
    }

    void OnGiftItemClick(int shopItemIdx) {
        _clickedShopItemIdx = shopItemIdx;
        confirmGift.ShowConfirm("Do you want to give\n" + Constant.CharsName[Data.CurrentSaveGameData.heroines[_heroineIdx].charNameIndex] + "\n" + Constant.shopItems[shopItemIdx].name + "?", OnItemGave);
    }

    void OnItemGave() {
        int favItemIdx = -1;
        Data.CurrentSaveGameData.inventoryCount[_clickedShopItemIdx]--;

        // The loop does not break, so with duplicate entries the last match wins; only whether a
        // match exists matters below.
        for(int i = 0; i < Data.CurrentSaveGameData.heroines[_heroineIdx].favoriteItemsIdx.Length; i++) {
            if(_clickedShopItemIdx == Data.CurrentSaveGameData.heroines[_heroineIdx].favoriteItemsIdx[i]) {
                favItemIdx = i;
            }
        }

        if(favItemIdx > -1) {
            // Favourite and normal gift tables are indexed by the item's price group; _giftType 0
            // marks favourite and 1 normal for the reply lookup.
            _endDate.dateAffection += Constant.DateAffectionGiftFavourite[(int)Constant.shopItems[_clickedShopItemIdx].priceGroup];
            _giftType = 0;
        } else {
            _endDate.dateAffection += Constant.DateAffectionGiftNormal[(int)Constant.shopItems[_clickedShopItemIdx].priceGroup];
            _giftType = 1;
        }

        Helper.Fade(giftPanel.gameObject.GetComponent<CanvasGroup>(), 1, 0, 0.5f).setOnComplete(OnGiftPanelFadeOutAfterGaveItem);
    }

    void OnGiftPanelFadeOutAfterGaveItem() {
        giftPanel.gameObject.SetActive(false);
        StartTalk(Database.Instance.GetTalkDatasForDateAppoinmentGiftResponse(_heroineIdx, _giftType, (int)Constant.shopItems[_clickedShopItemIdx].priceGroup));
    }

    void OnAnswerClicked(int dateAffectionToAdd) {
        _endDate.dateAffection += dateAffectionToAdd;
    }

    /// <summary>
    /// Paired with OnDisable; the TransitionKit event is static and would otherwise keep calling
    /// this object after it is disabled.
    /// </summary>
    private void OnEnable() {
        talkBox.onTalkEnded += OnEndTalk;
        Prime31.TransitionKit.TransitionKit.onTransitionComplete += onTransitionComplete;
        giftPanel.onBtnClick += OnGiftItemClick;
        quizAsk.onAnswerClicked += OnAnswerClicked;
    }

    private void OnDisable() {
        talkBox.onTalkEnded -= OnEndTalk;
        Prime31.TransitionKit.TransitionKit.onTransitionComplete -= onTransitionComplete;
        giftPanel.onBtnClick -= OnGiftItemClick;
        quizAsk.onAnswerClicked -= OnAnswerClicked;
    }

    void ClickChatBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXBtnTremolo);
        _datingState = DatingState.Chat;
        // Disabling the button limits chat to once per date; the 15 points are added at click
        // time, before the talk runs.
        chatBtn.interactable = false;
        HideDateMenu().setOnComplete(OnHidMenuAfterChatClicked);
        _endDate.dateAffection += Constant.DateAffectionChat;
    }

    void OnHidMenuAfterChatClicked() {
        datingMenuCanvGrp.gameObject.SetActive(false);
        StartTalk(Database.Instance.GetTalkDatasForDateAppoinmentChat(_heroineIdx, Random.Range(0, randomChatLength)));
        datingMenuCanvGrp.gameObject.SetActive(false);
    }

    void ClickAskBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXBtnTremolo);
        _datingState = DatingState.Ask;
        askBtn.interactable = false;
        HideDateMenu().setOnComplete(OnHidMenuAfterAskClicked);
    }

    void OnHidMenuAfterAskClicked() {
        int randomAskIdx = Random.Range(randomAskStartIdx, randomAskLengthIdx);
        datingMenuCanvGrp.gameObject.SetActive(false);
        StartTalk(Database.Instance.GetTalkDatasForDateAppoinmentAsk(_heroineIdx, randomAskIdx), quizAsk);
    }

    void ClickGiftBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXBtnTremolo);
        // The button is disabled even when there is nothing to give, so an empty inventory still
        // uses up the gift action.
        giftBtn.interactable = false;
        if (giftPanel.IsAnyInventory()) {
            _datingState = DatingState.Gift;
            giftPanel.gameObject.SetActive(true);
            HideDateMenu().setOnComplete(OnHidMenuAfterGiftClicked);
        } else {
            // No callback, so the popup shows only OK and the menu stays up in the Menu state.
            confirmGift.ShowConfirm("You have no inventory item.\nYou can buy it from online store.\nIt's an unfotunate.");
        }
    }

    void OnHidMenuAfterGiftClicked() {
        datingMenuCanvGrp.gameObject.SetActive(false);
        Helper.Fade(giftPanel.gameObject.GetComponent<CanvasGroup>(), 0, 1, 0.5f);
        // Re-shows the avatar that HideDateMenu hid, so she stays visible while an item is chosen.
        heroineMenuAvatar.Init(_heroineIdx, _endDate.GetFaceExpressionFromDateAffection());
    }

    void ClickEndDateBtn() {
        AudioManager.instance.PlaySfx(AudioManager.SFXBtnTremolo);
        _datingState = DatingState.EndDate;
        endDateBtn.interactable = false;
        HideDateMenu().setOnComplete(OnHidMenuAfterEndDateClicked);
    }

    void OnHidMenuAfterEndDateClicked() {
        // A score of 80, for example, adds 250 affection and picks the Good ending talk.
        Dictionary<int, int> endDateResult = _endDate.CalculateEndDate();
        Data.CurrentSaveGameData.heroines[_heroineIdx].AddAffection(endDateResult[EndDate.AffectionToAddKey]);
        // When this talk ends, the EndDate case in OnEndTalk leaves the scene.
        StartTalk(Database.Instance.GetTalkDatasForDateAppoinmentEndDate(_heroineIdx, endDateResult[EndDate.EndDateResultKey]));
    }

}
