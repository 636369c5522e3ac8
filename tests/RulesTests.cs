/*
 * Unit tests for the in-game calendar and its money changes, heroine affection, end-date scoring,
 * loading the shipped data files and blackjack hand scoring. Most tests work on shared static
 * state such as Data.CurrentSaveGameData and Database.Instance.
 */
using System.Collections.Generic;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ForwardWrapsWeekAndMonthAndChargesTheSharedSave()
    {
        // The money assertions read Data.CurrentSaveGameData, so the date being advanced must
        // belong to that save.
        Data.CurrentSaveGameData = new SaveGameData(new Character("a", new System.DateTime(1990, 1, 1), 0));
        InGameDate d = Data.CurrentSaveGameData.inGameDate;
        d.Forward();
        Assert.Equal(2, d.period);
        d.Forward();
        Assert.Equal((1, 2), (d.period, d.week));
        // The weekly charge is taken only when the period wraps and the week advances.
        Assert.Equal(Constant.initialMoney - Constant.moneyDecreasePerWeek, Data.CurrentSaveGameData.money);
        for (int i = 0; i < 6; i++) d.Forward();
        Assert.Equal((9, 1), (d.month, d.week));
        // Eight steps give three weekly charges, not four: the rollover from week 4 into the next
        // month credits moneyPerMonth without a weekly charge.
        Assert.Equal(Constant.initialMoney - 3 * Constant.moneyDecreasePerWeek + Constant.moneyPerMonth, Data.CurrentSaveGameData.money);
        (d.month, d.week, d.period) = (12, 4, 2);
        d.Forward();
        Assert.Equal((2016, 1, 1), (d.year, d.month, d.week));
        Assert.Equal(Constant.initialMoney - 3 * Constant.moneyDecreasePerWeek + 2 * Constant.moneyPerMonth, Data.CurrentSaveGameData.money);
    }

    [Fact]
    public void AffectionRaisesTheEventFlagAtTheFriendCap()
    {
        // A save built with a null character still supplies heroines.
        Heroine h = new SaveGameData(null).heroines[0];
        h.AddAffection(950);
        Assert.False(h.isAffectionEventTrigger);
        // 950 plus 100 crosses the cap and sets the flag, yet affection keeps rising past it to
        // 1050.
        h.AddAffection(100);
        Assert.True(h.isAffectionEventTrigger);
        h.AddAffection(100);
        Assert.Equal(1050, h.affection);
    }

    [Theory]
    [InlineData(50, 50, 0)]
    [InlineData(51, 100, 1)]
    [InlineData(99, 250, 2)]
    [InlineData(100, 500, 3)]
    public void EndDateScoreBands(int score, int affection, int result)
    {
        Dictionary<int, int> r = new EndDate { dateAffection = score }.CalculateEndDate();
        Assert.Equal(affection, r[EndDate.AffectionToAddKey]);
        Assert.Equal(result, r[EndDate.EndDateResultKey]);
    }
}

public class DataFilesTests
{
    [Fact]
    public void PrologAndCalendarContentLoadFromTheShippedFiles()
    {
        TalkData[] prolog = Database.Instance.GetTalkDatasForProlog();
        Assert.Equal(5, prolog.Length);
        // The line must show the name at index 4 with no "c_n" placeholder left.
        Assert.Contains(prolog, t => t.word.Contains(Constant.CharsName[4]) && !t.word.Contains("c_n"));
        Assert.True(Database.Instance.eventIds.Count >= 24 * 16);
        Assert.Equal(3, Database.Instance.heroineLocationIdxs[0].Count);
        Assert.NotEmpty(Database.Instance.GetTalkDatasForMonolog(6));
    }
}

public class BlackJackRulesTests
{
    [Fact]
    public void AnAceCountsElevenUnlessThatWouldBust()
    {
        // The scoring method is private, so the test calls it through reflection on a component
        // added to a new GameObject.
        var calculate = typeof(BlackJack).GetMethod("CalculateDecks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        BlackJack game = new UnityEngine.GameObject("game").AddComponent<BlackJack>();
        int Score(params int[] values) => (int)calculate.Invoke(game, new object[] { System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(values, v => new KeyValuePair<string, int>("card", v))) });
        Assert.Equal(16, Score(11, 5));
        // Counting the ace as 11 would give 25, so it drops to 1.
        Assert.Equal(15, Score(11, 5, 9));
        Assert.Equal(12, Score(11, 11));
        Assert.Equal(16, Score(11, 2, 3));
    }
}
