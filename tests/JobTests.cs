using Xunit;

public class JobTests
{
    [Fact]
    public void NewGameRefusesABadNameThenPlaysTheProlog()
    {
        Play.Start("0");
        Play.Do("newBtn", "nameInput=my idiot", "okBtn");
        Assert.Contains("bad word", Play.Text("errorLabel"));
        Play.Do("nameInput=Rina Ayu", "okBtn", "okBtn", "bloodTypeToggle2", "okBtn");
        Assert.Equal("Rina Ayu", Data.CurrentSaveGameData.character.name);
        Assert.Equal(2, Data.CurrentSaveGameData.character.bloodType);
        Assert.Equal("A new town, a new school.", Play.Text("textComp"));
        Play.Do("nextBtn", "nextBtn");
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
        Data.CurrentSaveGameData = new SaveGameData(new Character("Rina", new System.DateTime(2000, 1, 1), 0));
        Play.Start("1");
        Play.Do("locBtns0", "Kelas");
        Assert.Equal("Shanti", Play.Text("speakerName"));
        Assert.Equal(Constant.AffectionPerCasualEncounter, Data.CurrentSaveGameData.heroines[0].affection);
        Play.Do("nextBtn", "locBtns0", "Uks");
        Assert.Equal(Constant.CharsName[4], Play.Text("speakerName"));
        Assert.Contains("Nobody I know", Play.Text("textComp"));
        Play.Do("nextBtn", "locBtns1");
        Assert.Contains("Insufficent energy", Play.Text("label"));
        Play.Do("locBtns6", "sleepBtn");
        Assert.Equal("Weekend", Play.Text("weekTypeLbl"));
        Assert.Equal(2, ((SaveGameData)GlobalHelper.Instance.ReadData(Data.AutoSavePath)).heroineApperanceIndex);
    }
}
