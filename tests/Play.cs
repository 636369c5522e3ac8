using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host as a player would, each test in a fresh save folder.</summary>
public static class Play
{
    public static void Start(string scene)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("lovestory").FullName;
        Data.SaveGameDataPath = Application.persistentDataPath + "/s_love_story.data";
        Data.AutoSavePath = Application.persistentDataPath + "/autosave";
        Engine.LoadScene(-1);
        Launch(scene);
    }

    /// <summary>Gives the statics that the game keeps across scenes the values a new run of the program has, then starts the scene.</summary>
    static void Launch(string scene)
    {
        LocalData.saveGameDatas = new System.Collections.Generic.Dictionary<int, SaveGameData>();
        LevelEditor.Rows.Clear();
        (Data.Talk_Type, Data.Ending_Type) = (TalkType.Casual, EndingType.Question);
        Host.Start(scene);
    }

    /// <summary>Makes a new player's save the current one, as a new game in progress.</summary>
    public static void NewSave()
    {
        Data.CurrentSaveGameData = new SaveGameData(new Character("Rina", new System.DateTime(2000, 1, 1), 0));
    }

    /// <summary>Points the game at a fresh copy of its streaming assets, which the editors write.</summary>
    public static void CopyStreamingAssets()
    {
        string copy = Directory.CreateTempSubdirectory("lovestory-assets").FullName;
        foreach (string f in Directory.GetFiles(Application.streamingAssetsPath)) File.Copy(f, Path.Combine(copy, Path.GetFileName(f)));
        Application.streamingAssetsPath = copy;
    }

    /// <summary>Starts the game again on the same save folder, as a second run of the program would.</summary>
    public static void Restart(string scene)
    {
        Data.CurrentSaveGameData = new SaveGameData(new Character("player one", new System.DateTime(1990, 1, 1), 0));
        Engine.Close();
        Launch(scene);
    }

    public static void Do(params string[] clicks)
    {
        foreach (string c in clicks)
        {
            if (c.Contains('=')) Host.Type(c.Split('=')[0], c.Split('=')[1]); else Host.Click(c);
            Host.Run(5);
        }
    }

    /// <summary>Presses next until the talk in front ends, or a press changes nothing on screen.</summary>
    public static void Talk()
    {
        string shown = null;
        while (Shown("nextBtn") && shown != Screen())
        {
            shown = Screen();
            Do("nextBtn");
        }
    }

    private static string Screen() => string.Join("|", System.Linq.Enumerable.Select(Engine.AllObjects(), g => g.activeInHierarchy && g.GetComponent<Text>() != null ? g.GetComponent<Text>().text : ""));

    public static bool Shown(string name) => System.Linq.Enumerable.Any(Engine.AllObjects(), g => g.activeInHierarchy && g.name == name);

    public static string Text(string name) => Host.Find(name).GetComponent<Text>().text;
}
