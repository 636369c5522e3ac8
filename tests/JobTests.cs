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
        Host.Run(3);
        Assert.Contains("My name is rina ayu", Play.Text("textComp"));
        Play.Do("nextBtn", "nextBtn", "nextBtn");
        Assert.Equal("2015, Aug\nWeek:1", Play.Text("dateLbl"));
    }
}
