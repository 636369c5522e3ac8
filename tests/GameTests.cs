/*
 * Plays the game end to end through the Play helper: each test sets up a save, starts a scene,
 * clicks or types into named widgets, then checks shown text, save data or files on disk.
 * Play.Start gives every test a fresh temporary save folder and keeps the current save, while
 * Play.Restart keeps the folder but replaces the current save with a placeholder and clears the
 * cached slots, so anything read after a restart must come from disk. Tests share static game
 * state and run one at a time; the one that edits a Database table puts it back in a finally
 * block.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void NewGameRefusesABadNameThenPlaysTheProlog()
    {
        Play.Start("0");
        // Play.Do splits a step with '=' into a widget name and the text typed into it; any other
        // step is a click, and each step runs five host frames afterwards.
        Play.Do("newBtn", "nameInput=my idiot", "okBtn");
        Assert.Contains("bad word", Play.Text("errorLabel"));
        Play.Do("nameInput=Rina Ayu", "okBtn", "dateTimeBtn");
        // Host.Date answers the picker opened by dateTimeBtn; the label is expected as day, full
        // month name and year, so 2001-05-17 reads 17 May 2001.
        Host.Date("2001-05-17");
        Assert.Equal("17 May 2001", Play.Text("birthDateLabel"));
        Play.Do("okBtn", "bloodTypeToggle2", "okBtn");
        Assert.Equal("Rina Ayu", Data.CurrentSaveGameData.character.name);
        Assert.Equal(new System.DateTime(2001, 5, 17), Data.CurrentSaveGameData.character.birthDate);
        Assert.Equal(2, Data.CurrentSaveGameData.character.bloodType);
        Assert.Equal("A new town, a new school.", Play.Text("textComp"));
        Play.Do("nextBtn", "nextBtn");
        // The prolog is expected to repeat the entered name in lower case, so Rina Ayu appears as
        // rina ayu.
        Assert.Contains("My name is rina ayu", Play.Text("textComp"));
        Play.Do("nextBtn", "nextBtn", "nextBtn");
        Assert.Equal("2015, Aug\nWeek:1", Play.Text("dateLbl"));
    }
}

public class DayLoopTests
{
    [Fact]
    public void MapSpotEncounterMonologEnergyAndSleep()
    {
        Play.NewSave();
        Play.Start("1");
        // Picking a map location, then a spot, is expected to add exactly
        // Constant.AffectionPerCasualEncounter to the heroine met there.
        Play.Do("locBtns0", "Kelas");
        Assert.Equal("Shanti", Play.Text("speakerName"));
        // Unlike Unity, which clamps t to 0..1, this Lerp does not clamp, so a t outside that
        // range extrapolates past a or b.
        Assert.Equal(Constant.AffectionPerCasualEncounter, Data.CurrentSaveGameData.heroines[0].affection);
        Play.Do("nextBtn", "locBtns0", "Uks");
        // Index 4 of CharsName holds the player's name, which SleepingAutosaves… also relies on,
        // so an empty spot gives a monolog spoken by the player.
        Assert.Equal(Constant.CharsName[4], Play.Text("speakerName"));
        Assert.Contains("Nobody I know", Play.Text("textComp"));
        Play.Do("nextBtn", "locBtns1");
        Assert.Contains("Insufficent energy", Play.Text("label"));
        // The autosave is read back from Data.AutoSavePath on disk, so the assert checks what
        // sleeping wrote, not the save held in memory.
        Play.Do("locBtns6", "sleepBtn");
        Assert.Equal("Weekend", Play.Text("weekTypeLbl"));
        Assert.Equal(2, ((SaveGameData)GlobalHelper.Instance.ReadData(Data.AutoSavePath)).heroineApperanceIndex);
    }

    [Fact]
    public void TwoHeroinesAtOneSpotLetThePlayerChoose()
    {
        Play.NewSave();
        // Database.Instance outlives the test, so the original list is kept here and put back in
        // finally even if an assert fails.
        List<int> natalia = Database.Instance.heroineLocationIdxs[0][1];
        Database.Instance.heroineLocationIdxs[0][1] = new List<int> { 0, 0 };
        try
        {
            Play.Start("1");
            Play.Do("locBtns0", "Kelas");
            // Only two heroine buttons are expected, so heroineBtns2 must not be shown;
            // heroineBtns1 picks the second heroine.
            Assert.False(Play.Shown("heroineBtns2"));
            Play.Do("heroineBtns1");
            Assert.Equal("Natalia", Play.Text("speakerName"));
        }
        finally { Database.Instance.heroineLocationIdxs[0][1] = natalia; }
    }
}

public class DateTests
{
    [Fact]
    public void AskByPhoneThenChatAskGiftAndEndTheDate()
    {
        Play.NewSave();
        Heroine shanti = Data.CurrentSaveGameData.heroines[0];
        // The relationship, affection and one item in inventory slot 2 are set before the scene
        // starts; that item is the one given later, so its count must fall to 0.
        shanti.relationship = HeroineRelationship.Crush;
        shanti.affection = 3000;
        Data.CurrentSaveGameData.inventoryCount[2] = 1;
        Play.Start("8");
        Play.Do("callBtn", "heroineBtns0");
        Host.Run(5);
        Play.Do("nextBtn", "nextBtn");
        Assert.Equal("Do you want to ask\nShanti\nfor a date?", Play.Text("askLabel"));
        Play.Do("yesBtn");
        Play.Talk();
        Assert.NotNull(Data.CurrentSaveGameData.datingAppointmentData);

        Helper.TransitionPixel(9);
        Host.Run(2);
        Play.Talk();
        Play.Do("locBtns0");
        Play.Talk();
        Play.Do("chatBtn");
        Play.Talk();
        Play.Do("askBtn", "nextBtn", "answerBtns0");
        Play.Talk();
        Play.Do("giftBtn", "btn");
        Assert.Contains("Chocolate Cake?", Play.Text("label"));
        Play.Do("yesBtn");
        Play.Talk();
        Play.Do("endDateBtn");
        Play.Talk();
        Assert.Equal(0, Data.CurrentSaveGameData.inventoryCount[2]);
        // The gain is checked against four allowed amounts, so affection 3100 after the date gives
        // a difference of 100 and passes.
        Assert.Contains(shanti.affection - 3000, new[] { 50, 100, 250, 500 });
        Assert.Null(Data.CurrentSaveGameData.datingAppointmentData);
        // Ending the date is expected to clear the appointment and move the week type back to
        // Weekday.
        Assert.Equal("Weekday", Play.Text("weekTypeLbl"));
    }

    [Fact]
    public void GiftWithNothingOwnedShowsAnEmptyRowAndTheNoItemNotice()
    {
        Play.NewSave();
        // An appointment placed straight in the save lets the date scene start without the phone
        // call.
        Data.CurrentSaveGameData.datingAppointmentData = new DatingAppointmentData(1, Data.CurrentSaveGameData.inGameDate);
        Play.Start("9");
        Helper.TransitionPixel(-1);
        Host.Run(2);
        Play.Talk();
        Play.Do("locBtns2");
        Play.Talk();
        Play.Do("giftBtn");
        Assert.Contains("You have no inventory item", Play.Text("label"));
        // With no items the gift panel's content is expected to be 0 wide, so no item rows are
        // laid out.
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<DatingAppoinment>().giftPanel.containerRectTrans.sizeDelta.x);
    }
}

public class CellphoneTests
{
    [Fact]
    public void ANewDaysTextIsReadInThePhone()
    {
        Play.NewSave();
        Play.Start("5");
        // Single throws unless exactly one heroine has exactly one sent text, so the test fails if
        // the new day brings no text or several.
        Play.Do("sleepBtn", "locBtns6", "cellphoneBtn", "smsBtn");
        Assert.False(Play.Shown("noMessageInfo"));
        Play.Do("btn");
        Heroine sender = System.Linq.Enumerable.Single(Data.CurrentSaveGameData.heroines, h => h.sentTextIdxs.Count == 1);
        Assert.Equal(Constant.CharsName[sender.charNameIndex], Play.Text("nameLbl"));
        // The shown message must be the SmsPanel.TextMessages entry at the sender's first sent
        // index.
        Assert.Equal(SmsPanel.TextMessages[sender.sentTextIdxs[0]], Play.Text("msg"));
    }
}

public class ShopTests
{
    [Fact]
    public void BuyTwoItemsRefuseOneTooDearAndSeeThemInTheInventory()
    {
        Play.NewSave();
        Play.Start("5");
        // The suffix after '#' picks one shop row; both buyBtn#9 prompts are declined with noBtn,
        // and 360K is expected to remain after buying rows 2 and 0.
        Play.Do("komputerBtn", "plusBtn#2", "plusBtn#2", "buyBtn#2", "buyBtn#9", "noBtn", "buyBtn#0", "buyBtn#9", "noBtn");
        Assert.Equal("Rp 360K", Play.Text("moneyLbl"));
        Play.Do("plusBtn#3", "buyBtn#3");
        // After row 3 is bought, row 9's buy button is expected to be gone, so Host.Find throws.
        Assert.Throws<System.Exception>(() => Host.Find("buyBtn#9"));
        Play.Do("plusBtn#4", "plusBtn#4", "plusBtn#4", "plusBtn#4", "plusBtn#4");
        Assert.Equal("5", Host.Find("totalLbl#4").GetComponent<UnityEngine.UI.Text>().text);
        Play.Do("minBtn#4", "minBtn#4", "minBtn#4", "minBtn#4", "minBtn#4");
        // Prices use a dot thousands format, while moneyLbl uses a K suffix, as in Rp 360K.
        Assert.Equal("Rp 85.000", Host.Find("totalPriceLbl#4").GetComponent<UnityEngine.UI.Text>().text);
        Play.Do("exitBtn", "inventoryBtn");
        // Counts on buy start at 1 and each plus adds 1: row 0 bought once shows 1, and row 2
        // after two plus presses shows 3.
        Assert.Equal("1", Host.Find("totalItemLbl#0").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("3", Host.Find("totalItemLbl#2").GetComponent<UnityEngine.UI.Text>().text);
    }
}

public class StatsTests
{
    [Fact]
    public void PractiseThenPerformOnlyWithEnoughCharmAndSeeTheBars()
    {
        Play.NewSave();
        Play.Start("5");
        Play.Do("statusBtn");
        Assert.Equal(0, Host.Find("charmBar").GetComponent<ProgressBar>().fill.fillAmount);
        Play.Do("backBtn", "goToMapBtn", "locBtns1", "Cafe");
        Play.Talk();
        // With the zero charm of a new save, performBtn is expected to be absent, so Host.Find
        // throws.
        Assert.Throws<System.Exception>(() => Host.Find("performBtn"));
        Play.Do("practiceBtn", "practiceBtn");
        Assert.True(Data.CurrentSaveGameData.money < 1000);
        // After two practice presses charm is expected to equal exactly statOnHangout.charm.
        Assert.Equal(Constant.statOnHangout.charm, Data.CurrentSaveGameData.playerStat.charm);
        Play.Do("locBtns6", "statusBtn");
        // The bar fills as charm divided by 300, compared to three decimals; for example, 200
        // charm gives about 0.667.
        Assert.Equal(Constant.statOnHangout.charm / 300f, Host.Find("charmBar").GetComponent<ProgressBar>().fill.fillAmount, 3);
        Play.Do("backBtn", "goToMapBtn");

        // The stats window sets money to 900 and charm to 200 directly, and performing then
        // practising is expected to end at 1150, a net gain of 250.
        Play.Do("statsBtn", "money=900", "playerCharm=200", "setStatBtn", "closeBtn", "locBtns1", "Cafe");
        Play.Talk();
        Play.Do("performBtn", "practiceBtn", "status");
        Assert.Equal(1150, Data.CurrentSaveGameData.money);
        Assert.Equal(200 / 300f, Host.Find("charmBar").GetComponent<ProgressBar>().fill.fillAmount, 3);
    }

    [Fact]
    public void StatsWindowStopsAtANonNumberAndTheTimeMachineJumps()
    {
        Play.NewSave();
        Play.Start("1");
        Play.Do("statsBtn", "money=700", "playerIntl=lots");
        // Host.Click is called directly, not through Play.Do, so the FormatException from parsing
        // lots reaches Assert.Throws.
        Assert.Throws<System.FormatException>(() => Host.Click("setStatBtn"));
        Assert.Equal(700, Data.CurrentSaveGameData.money);
        Assert.Equal(0, Data.CurrentSaveGameData.playerStat.intelligence);

        // Play.Start keeps the current save; the time machine's year 1, month 2 and week 1 buttons
        // are expected to land on 2016, Mar, week 2 with appearance index 116.
        Play.Start("timemachine");
        Play.Do("yearBtns1", "monthBtns2", "weekBtns1", "go");
        Assert.Equal(116, Data.CurrentSaveGameData.heroineApperanceIndex);
        Assert.Equal("2016, Mar\nWeek:2", Play.Text("dateLbl"));
    }
}

public class SaveLoadTests
{
    [Fact]
    public void AGameSavedInOneRunLoadsInTheNext()
    {
        Play.NewSave();
        Play.Start("1");
        // Two slots are written in one run, slot 3 with money 777 and slot 4 with 555, each with
        // its own description.
        Play.Do("statsBtn", "money=777", "setStatBtn", "closeBtn", "menu", "load", "btn#3", "input=Before the exam", "saveBtn");
        Play.Do("back", "statsBtn", "money=555", "setStatBtn", "closeBtn", "menu", "load", "btn#4", "input=After", "saveBtn");

        // Restart replaces the current save with a placeholder, so money 777 and the name Rina can
        // only come from the save file.
        Play.Restart("0");
        Play.Do("loadBtn");
        Assert.Equal("Rina", Play.Text("charName"));
        Assert.Equal("Before the exam", Host.Find("description#0").GetComponent<UnityEngine.UI.Text>().text);
        // Slot 2 was never saved, so its button is expected to be disabled.
        Assert.False(Host.Find("btn#2").GetComponent<UnityEngine.UI.Button>().interactable);
        Play.Do("btn#3");
        Assert.Equal(777, Data.CurrentSaveGameData.money);
        Assert.Equal("2015, Aug\nWeek:1", Play.Text("dateLbl"));
    }

    [Fact]
    public void SleepingAutosavesTheDayThatEndsAndTheTitleLoadsIt()
    {
        // The save is built here with the full name Rina Sato, and the load is expected to set
        // CharsName[4] to the first word, Rina.
        Data.CurrentSaveGameData = new SaveGameData(new Character("Rina Sato", new System.DateTime(2000, 1, 1), 0));
        Play.Start("5");
        Play.Do("sleepBtn");

        Play.Restart("0");
        Play.Do("loadBtn", "btn"); // the autosave entry's button, shown after the slots
        Assert.Equal("Rina", Constant.CharsName[4]);
        Assert.Equal("2015, Aug\nWeek:1", Play.Text("dateLbl"));
    }

    [Fact]
    public void SavingInAGameKeepsTheGameBeingPlayedNotTheAutosave()
    {
        Play.NewSave();
        Play.Start("5");
        Play.Do("sleepBtn", "locBtns0", "Kelas");
        Play.Talk();
        // Slot 0 is saved after the encounter, so energy 1 and appearance index 3 must come from
        // the game being played, not from the autosave taken at sleep.
        Play.Do("skipBtn", "menu", "load", "btn#0", "input=after sleep", "saveBtn", "back", "statsBtn");
        Assert.Equal("1", Play.Text("energy"));
        Assert.Equal("3", Play.Text("heroineAppearanceIdx"));
    }

    [Fact]
    public void WithNoSaveFileTheLoadPanelShowsEmptySlots()
    {
        Play.Start("0");
        SaveGameData before = Data.CurrentSaveGameData;
        Play.Do("loadBtn", "btn#0");
        Assert.Throws<System.Exception>(() => Host.Find("autoSaveBtn"));
        Assert.Throws<System.Exception>(() => Host.Find("charName"));
        // Assert.Same checks by reference that clicking an empty slot left the current save object
        // in place.
        Assert.Same(before, Data.CurrentSaveGameData);
    }
}

public class MinigameTests
{
    [Fact]
    public void BlackJackMatchesEndInALossOrAPrizeAddedToTheMoney()
    {
        // Matches are replayed, each after a fresh Play.Start, until one is won; a lost match must
        // end at five dealer wins or round 9 and leave money unchanged.
        for (bool won = false; !won; )
        {
            Play.Start("12");
            int money = Data.CurrentSaveGameData.money;
            Play.Do("startButton");
            while (!Play.Shown("thxUBtn") && !Play.Shown("btn"))
            {
                Play.Do("dealBtn");
                while (int.Parse(Play.Text("playerScoreLbl")) < 17) Play.Do("hitBtn");
                if (Play.Shown("standBtn")) Play.Do("standBtn");
            }
            won = Play.Shown("btn");
            if (!won)
            {
                Assert.True(Play.Text("dealerWinLbl") == "Dealer Win: 5" || Play.Text("RoundLbl") == "Round: 9");
                Assert.Equal(money, Data.CurrentSaveGameData.money);
                continue;
            }
            Play.Do("btn");
            Assert.Equal("Player Win: 5", Play.Text("playerWinLbl"));
            // The prize label must match the money gained; for example, going from 1000 to 1250
            // must show Rp 250.000.
            Assert.Equal("Rp " + (Data.CurrentSaveGameData.money - money) + ".000", Play.Text("prizeLabel"));
        }
        Play.Do("thxUBtn");
        Assert.Equal("Rp " + Data.CurrentSaveGameData.money + "K", Play.Text("moneyLbl"));
    }

    /// <summary>
    /// Clicks a tile through its button listeners, then runs one host frame before the next click.
    /// </summary>
    static void Open(SameGameItem tile)
    {
        tile.btn.onClick.Invoke();
        Host.Run(1);
    }

    [Fact]
    public void SameGameClearedInTimeGivesAPrizeKeptInTheRoomAndOneGameADay()
    {
        Play.NewSave();
        Play.Start("5");
        Play.Do("cellphoneBtn", "gameBtn", "sameGameBtn", "startBtn");
        // Grouping by index opens equal tiles back to back, so every group is a match and the
        // board is cleared.
        foreach (var pair in System.Linq.Enumerable.GroupBy(Object.FindObjectOfType<SameGame>().items, t => t.index))
            foreach (SameGameItem tile in pair) Open(tile);
        Host.Run(2);
        Assert.All(Object.FindObjectOfType<SameGame>().items, t => Assert.False(t.item.gameObject.activeInHierarchy));
        Play.Do("btn");
        // The prize is read as money above 1000, so the assert takes 1000 as the money before the
        // prize.
        Assert.Equal("Rp " + (Data.CurrentSaveGameData.money - 1000) + ".000", Play.Text("prizeLabel"));
        Play.Do("thxUBtn");
        Assert.Equal("Rp " + Data.CurrentSaveGameData.money + "K", Play.Text("moneyLbl"));
        Play.Do("cellphoneBtn", "gameBtn");
        Assert.Equal("You can only play the game\nonce a day", Play.Text("label"));
    }

    [Fact]
    public void SameGameRunningOutOfTimeLosesAndLocksTheBoard()
    {
        Play.Start("11");
        Play.Do("startBtn");
        // Host.Run(91) is expected to run out the timer, which shows thxUBtn without the prize
        // button and disables every tile.
        Host.Run(91);
        Assert.True(Play.Shown("thxUBtn"));
        Assert.False(Play.Shown("btn"));
        Assert.All(Object.FindObjectOfType<SameGame>().items, t => Assert.False(t.btn.interactable));
        Play.Do("thxUBtn");
        Assert.True(Play.Shown("sleepBtn"));
    }

    [Fact]
    public void SameGameDismissesAMatchingPairAndClosesAMismatchOnTheNextClick()
    {
        Play.Start("11");
        Play.Do("startBtn");
        var items = Object.FindObjectOfType<SameGame>().items;
        // a and twin share an index, while other has a different one.
        SameGameItem a = items[0], twin = items.Find(t => t != a && t.index == a.index), other = items.Find(t => t.index != a.index);
        Open(a);
        Open(other);
        // The third click, on twin, is expected to close the a and other mismatch, leaving a
        // covered and clickable, and also to open twin.
        Open(twin);
        Assert.True(a.cover.gameObject.activeInHierarchy && a.btn.interactable && other.btn.interactable);
        // Because twin is open, opening a is a match that hides both; other is then opened and
        // stays face up.
        Open(a);
        Open(other);
        Assert.False(a.item.gameObject.activeInHierarchy || twin.item.gameObject.activeInHierarchy);
        Assert.False(other.cover.gameObject.activeInHierarchy);
    }
}

public class OptionsGalleryEndingTests
{
    [Fact]
    public void BothVolumesAreKeptForTheNextRunAndTheCreditsOpen()
    {
        Play.Start("0");
        Play.Do("optionBtn", "sfxSlider=0.2", "bgmSlider=0.8", "backBtn");
        Play.Restart("0");
        Play.Do("optionBtn", "creditBtn");
        // After Restart both volumes must come back from the earlier run: the sfx one read from
        // its slider and the bgm one from AudioManager's source.
        Assert.Equal((0.2f, 0.8f), (Host.Find("sfxSlider").GetComponent<UnityEngine.UI.Slider>().value, AudioManager.instance.bgmSource.volume));
        Assert.True(Object.FindObjectOfType<CreditTitle>().gameObject.activeInHierarchy);
    }

    [Fact]
    public void AnAffectionEventUnlocksItsPictureInTheGallery()
    {
        Play.NewSave();
        Play.Start("1");
        // Affection 990 and charm 200 are set so that the next encounter and sleep trigger the
        // affection event.
        Play.Do("statsBtn", "shantiAffection=990", "playerCharm=200", "setStatBtn", "closeBtn", "locBtns0", "Kelas");
        Play.Talk();
        Play.Do("locBtns6", "sleepBtn");
        Assert.Contains("getting closer", Play.Text("textComp"));
        Play.Talk();

        Play.Restart("0");
        Play.Do("galleryBtn");
        GalleryItem[] items = Object.FindObjectOfType<Gallery>().galleryItems;
        // The unlocked picture is found by its sprite name bg_25, and items[14] is expected to be
        // still locked.
        GalleryItem picture = System.Array.Find(items, i => i.img.sprite != null && i.img.sprite.name == "bg_25"), locked = items[14];
        Assert.True(locked.imgLock.gameObject.activeInHierarchy);
        locked.btn.onClick.Invoke();
        Assert.True(picture.gameObject.activeInHierarchy);
        // Clicking the open picture is expected to hide the other items, and a second click shows
        // them again.
        picture.btn.onClick.Invoke();
        Assert.False(locked.gameObject.activeInHierarchy);
        picture.btn.onClick.Invoke();
        Assert.True(locked.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ADeclinedEndingGoesThroughTheCreditsBackToTheTitle()
    {
        Play.NewSave();
        Play.Start("timemachine");
        Play.Do("yearBtns2", "monthBtns6", "weekBtns3", "weektypeBtns1", "go", "sleepBtn");
        Assert.Equal("There is something I want to ask you.", Play.Text("textComp"));
        Play.Do("nextBtn");
        Assert.Equal("I'm sorry, I can't.", Play.Text("textComp"));
        Play.Do("nextBtn", "nextBtn");
        Assert.True(Play.Shown("newBtn"));
        // Play.Launch set Casual and Question, so Prolog here shows the ending moved the talk type
        // on.
        Assert.Equal((TalkType.Prolog, EndingType.Question), (Data.Talk_Type, Data.Ending_Type));
    }

    [Fact]
    public void AnAcceptedEndingShowsItsPictureThenTheEpilog()
    {
        Play.NewSave();
        // Heroine 1 is made a girlfriend with affection 9000, so the proposal at the same jump is
        // expected to be accepted.
        Data.CurrentSaveGameData.heroines[1].affection = 9000;
        Data.CurrentSaveGameData.heroines[1].relationship = HeroineRelationship.Girlfriend;
        Play.Start("timemachine");
        Play.Do("yearBtns2", "monthBtns6", "weekBtns3", "weektypeBtns1", "go", "sleepBtn", "nextBtn");
        Assert.Equal("Yes, I will!", Play.Text("textComp"));
        Assert.Equal("bg_23", Host.Find("bg").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Do("nextBtn", "nextBtn");
        Assert.Equal("And so our story goes on.", Play.Text("textComp"));
        Play.Do("nextBtn");
        Assert.True(Play.Shown("newBtn"));
    }
}

public class EditorTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every editor test writes to its own fresh copy
    /// of the streaming assets.
    /// </summary>
    public EditorTests() => Play.CopyStreamingAssets();

    [Fact]
    public void TheTalkEditorKeepsAnEditedLineAndItsSpeaker()
    {
        Play.Start("talkeditor");
        Play.Do("prevBtn");
        Assert.True(Host.Find("changeHeadBtns0").GetComponent<UnityEngine.UI.Button>().interactable);
        // Moving to the next line and back checks that a typed edit is kept in memory before it is
        // saved.
        Play.Do("inputWord=Group 0 line 9.", "nextBtn", "prevBtn");
        Assert.Equal("Group 0 line 9.", Host.Find("inputWord").GetComponent<UnityEngine.UI.InputField>().text);
        Play.Do("inputWord=Edited line.", "changeSpeakerName", "btn#3", "saveCurrDialog");
        // Restart rebuilds the editor, so the line and the Natalia speaker must come from the
        // saved file.
        Play.Restart("talkeditor");
        Assert.Equal(("Edited line.", "Natalia"), (Host.Find("inputWord").GetComponent<UnityEngine.UI.InputField>().text, Play.Text("speakerName")));
    }

    [Fact]
    public void TheTalkEditorMovesAndRemovesSpritesKeepingEachHeadWithItsBody()
    {
        Play.Start("talkeditor");
        // nullBtn clears a position; position 0 is filled, then cleared before saving, and the
        // right position must still pair head_3 with body_9.
        Play.Do("changeBodyPosBtns1", "btn#5", "changeHeadBtns1", "btn#7", "changeBodyPosBtns2", "nullBtn", "changeBodyPosBtns0", "btn#1");
        Assert.True(Play.Shown("spritesContainer0") && Play.Shown("spritesContainer2"));
        Play.Do("changeBodyPosBtns0", "nullBtn", "saveCurrDialog");
        Play.Restart("talkeditor");
        SpriteContainer right = Object.FindObjectOfType<TalkEditor>().spritesContainer[2];
        Assert.Equal(("head_3", "body_9"), (right.head.sprite.name, right.body.sprite.name));
    }

    [Fact]
    public void TheLevelEditorAddsARowWhoseCellAndEventTheGameReadsThenDeletesIt()
    {
        Play.Start("leveleditor");
        // rows is the count before adding, so the new row's index equals it in both files.
        int rows = Database.Instance.eventIds.Count;
        Play.Do("addBtn", "colBtns1#" + rows, "btn#2", "btn#9", "eventBtn#" + rows, "btn#2");
        Play.Restart("leveleditor");
        var locations = (List<List<List<int>>>)GlobalHelper.Instance.ReadStreammingAsset("loveStory_loc.txt");
        Assert.Equal(new List<int> { 2, 1 }, locations[rows][1]);
        Assert.Equal(2, ((List<int>)GlobalHelper.Instance.ReadStreammingAsset("event_id.txt"))[rows]);
        Assert.Equal(("Tower", "Midterm exam"), (Play.Text("columns1#" + rows), Play.Text("eventText#" + rows)));
        Play.Do("delBtn");
        // The editor is closed before the files are read again; both must be back to rows entries
        // after the delete.
        Engine.Close();
        Assert.Equal(rows, ((List<int>)GlobalHelper.Instance.ReadStreammingAsset("event_id.txt")).Count);
        Assert.Equal(rows, ((List<List<List<int>>>)GlobalHelper.Instance.ReadStreammingAsset("loveStory_loc.txt")).Count);
    }
}
