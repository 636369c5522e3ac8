/*
 * Holds static shared game state: the map's location groups and their spots, save file paths, the
 * current save data and the current talk, event and ending state. The static constructor runs on
 * first use of any member. It builds the ordered Locations list, sets both current indices to -1,
 * and starts a fresh save with a default player character.
 */
using System;
using System.Collections.Generic;

public static class Data
{
    /// <summary>
    /// The three multi-spot groups are fields so they can be reached by name as well as through
    /// Locations.
    /// </summary>
    public static LocationGroup Sekolah =
        new LocationGroup("Sekolah",
            new[]
            {
                new Location("Kelas", 6),
                new Location("Uks", 2),
                new Location("Kantin", 7),
                new Location("Lapangan", 5),
            }
        );

    public static LocationGroup Mall =
        new LocationGroup("Mall",
            new[]
            {
                new Location("Cafe", 20),
                new Location("Bioskop", 19),
                new Location("Gramedia", 21),
                new Location("fastfood", 18),
            }
        );

    public static LocationGroup Monas =
        new LocationGroup("Monas",
            new[]
            {
                new Location("Taman", 15),
                new Location("Tower", 12)
            }
        );
    /// <summary>
    /// The constructor's order fixes each group's position in this list, from Sekolah at 0 to void
    /// at 7.
    /// </summary>
    public static List<LocationGroup> Locations;

    //Indeks tempat yang sedang aktif (diambil dari progress user yang tersimpan)
    public static int CurrentActiveLocationIdx;
    public static int CurrentSpotIndex;

    // The background paths, the same list the Database reads from data/backgrounds.
    public static string[] VisualNovelBackground { get { return Database.Instance.backgrounds; } }

    public static string SaveGameDataPath;
    public static string AutoSavePath;

    //Untuk menyimpan data yg akan disimpan saat save/load game
    public static SaveGameData CurrentSaveGameData;
    public static TalkType Talk_Type;
    public static int currEventIdx;
    public static EndingType Ending_Type;

    static Data()
    {
        Locations = new List<LocationGroup>
        {
            Sekolah,
            Mall,
            Monas,
            new LocationGroup("Warteg",
                new[]
                {
                    new Location("Warteg", 0),
                }
            ),
            new LocationGroup("Gbk",
                new[]
                {
                    new Location("Lapangan", 1),
                }
            ),
            new LocationGroup("kotatua",
                new[]
                {
                    new Location("kotatua", 11),
                }
            ),
            new LocationGroup("Room",
                new[]
                {
                    new Location("Room", 9),
                }
            ),
            new LocationGroup("void",
                new[]
                {
                    new Location("pergi", 0),
                }
            ),
        };

        CurrentActiveLocationIdx = -1;
        CurrentSpotIndex = -1;

        // Both paths are built once, under the platform's persistent data folder.
        SaveGameDataPath = UnityEngine.Application.persistentDataPath + "/s_love_story.data";
        AutoSavePath = UnityEngine.Application.persistentDataPath + "/autosave";

        // A fresh save until a loaded one replaces it.
        CurrentSaveGameData = new SaveGameData(new Character("player one", new DateTime(1990, 1, 1), 0));
        Talk_Type = TalkType.Casual;
        Ending_Type = EndingType.Question;
    }
}
