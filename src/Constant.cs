/*
 * Holds the game's fixed tuning values: money flow, stat thresholds paired with wages, calendar
 * bounds, save-slot count, affection gains, date scoring bands and ending ranges. It also builds
 * shared lookup tables: per-activity stat changes and money ranges, the shop catalogue, speaker
 * names that dialogue rows index into, calendar events and gift bonuses. SaveGameData, InGameDate,
 * Heroine and TalkData read these values, so changing an entry's position in any array changes
 * what every stored index points to.
 */
using UnityEngine;

public static class Constant {
    public const int initialMoney = 1000;
    public const int moneyPerMonth = 1000;
    /// <summary>
    /// InGameDate.Forward subtracts this whenever the week advances inside a month, clamping money
    /// at zero. It adds moneyPerMonth when the month advances, December to January included. A
    /// normal month therefore costs 3 × 125 = 375 against a 1000 allowance.
    /// </summary>
    public const int moneyDecreasePerWeek = 125;

    public const int minIntelligenceForGuruLes = 150;
    public const int gajiGuruLes = 100;

    public const int minFitnessForPelatih = 150;
    public const int gajiPelatih = 150;

    public const int minCharmForMc = 150;
    public const int gajiMc = 250;

    /// <summary>
    /// The timeline starts in month 8 of StartYear. Forward sets its finish flag when week 4 of
    /// EndMonth in MaxYear ends, so play runs through month 7 of 2017.
    /// </summary>
    public const int StartYear = 2015;
    public const int MaxYear = 2017;
    public const int StartMonth = 8;
    public const int MinMonth = 1;
    public const int MaxMonth = 12;
    public const int EndMonth = 7;
    /// <summary>
    /// Each month has four weeks and each week has two periods. Period 1 is the weekday and period
    /// 2 is the weekend, as GetStringVersion prints them.
    /// </summary>
    public const int MinWeek = 1;
    public const int MaxWeek = 4;
    public const int MinPeriod = 1;
    public const int MaxPeriod = 2;

    /// <summary>
    /// A new SaveGameData starts with energy at MaxEnergy.
    /// </summary>
    public const int MaxEnergy = 2;
    public const int MinEnergy = 1;

    public const int TotalSaveSlot = 30;

    /// <summary>
    /// Heroine's first threshold is 1000 affection. It takes 20 casual encounters (20 × 50), 10
    /// general events or 4 personal events to cross it.
    /// </summary>
    public const int AffectionPerCasualEncounter = 50;
    public const int AffectionPerGeneralCalendarEvent = 100;
    public const int AffectionPerPersonalCalendarEvent = 250;

    public const int DateAffectionMaximum = 100;
    public const int DateAffectionPerFavouriteLoc = 20;
    public const int DateAffectionPerNeutralLoc = 10;
    public const int DateAffectionPerDislikeLoc = 0;
    public const int DateAffectionChat = 15;
    public const int DateAffectionAskRightOnTime = 30;
    public const int DateAffectionAskRightTimesUp = 20;
    public const int DateAffectionAskWrongOnTime = 0;
    public const int DateAffectionAskWrongTimesUp = -20;
    /// <summary>
    /// Each band's max equals the next band's min, for example 25 for Sad and Normal, so the code
    /// that reads these bands decides which side an edge value falls on.
    /// </summary>
    public const int DateAffectionFaceExprSadMin = 0;
    public const int DateAffectionFaceExprSadMax = 25;
    public const int DateAffectionFaceExprNormalMin = 25;
    public const int DateAffectionFaceExprNormalMax = 50;
    public const int DateAffectionFaceExprHappyMin = 50;
    public const int DateAffectionFaceExprHappyMax = 75;
    public const int DateAffectionFaceExprBlushMin = 75;
    public const int DateAffectionFaceExprBlushMax = 100;

    public const int BadEndingMinAffection = 0;
    public const int BadEndingMaxAffection = 8001;
    public const int GoodEndingMinAffection = 8000;
    public const int GoodEndingMaxAffection = 10001;

    public const int CasualEncounterRandomMax = 3;

    /// <summary>
    /// Arguments are in the order intelligence, fitness, charm. Each activity raises one stat by 5
    /// and lowers the other two by 1 and 3, and the money ranges that follow rise from belajar to
    /// olahraga to hangout.
    /// </summary>
    public static readonly PlayerStat statOnBelajar = new PlayerStat(5, -1, -3);
    public static readonly RangeInt moneyForBelajar = new RangeInt(0, 50);

    public static readonly PlayerStat statOnOlahraga = new PlayerStat(-3, 5, -1);
    public static readonly RangeInt moneyForOlahraga = new RangeInt(50, 125);

    public static readonly PlayerStat statOnHangout = new PlayerStat(-1, -3, 5);
    public static readonly RangeInt moneyForHangout = new RangeInt(125, 250);

    /// <summary>
    /// Holds nine items, the same count as SaveGameData.inventoryCount. Heroine favourite-item
    /// indexes look up this order, so heroine 0's 3, 4 and 5 are Cardigan, Hits CD and Rose.
    /// </summary>
    public static readonly ShopItem[] shopItems = new ShopItem[] {
        new ShopItem("arm_band", "Armband", 100, ShopItem.PriceGroup.Sufficient),
        new ShopItem("boneka", "Plush Doll", 200, ShopItem.PriceGroup.Expensive),
        new ShopItem("cake", "Chocolate Cake", 180, ShopItem.PriceGroup.Expensive),
        new ShopItem("cardigan", "Cardigan", 220, ShopItem.PriceGroup.Expensive),
        new ShopItem("cd_lagu", "Hits CD", 85, ShopItem.PriceGroup.Sufficient),
        new ShopItem("mawar", "Rose", 40, ShopItem.PriceGroup.Cheap),
        new ShopItem("mochi", "Box of Mochi", 115, ShopItem.PriceGroup.Sufficient),
        new ShopItem("pin", "Pin", 30, ShopItem.PriceGroup.Cheap),
        new ShopItem("sport_bottle", "Sport Bottle", 50, ShopItem.PriceGroup.Cheap)
    };

    /// <summary>
    /// TalkData.charNameIndex, read from speaker_index, indexes this array, and heroines 0 to 2 sit
    /// at the start. TalkData substitutes the entry at index 4 for every "c_n" in a line, so moving
    /// entries changes both speaker names and that substitution.
    /// </summary>
    public static string[] CharsName = new string[] {
        "Shanti", "Natalia", "Fransiska", // 0,1,2

        "Student", //3 

        "rhn", // 4

        "Land Lady", //5
        "Teacher A", "Mr. Suryo", //6,7
            "Students", "Student A", "Student B", "Student C", // 8,9,10,11
        //12
        "",


        "Aron", //  13
        "Gina", //  14
        "Aron & Bayu", //15

        //16
        "Student D",
        "Teacher",
        "Exam supervisor",
        "Takoyaki vendor",
        "???",
        "Popular girl 1",
        "Popular girl 2",
        "Popular girl 3",

        "Marina", // 24
        "Waiter", // 25

        "Nico", // 26
        "Children", // 27
        "Band vocalist", // 28
        "warteg owner", // 29
        "Fast food clerk", // 30
        "Bayu",


    };

    /// <summary>
    /// Only the three birthday entries carry a heroine index (0, 1 and 2). All other entries keep
    /// the EventDate default of -1, including Personal ones such as Prom night.
    /// </summary>
    public static EventDate[] EventDates = new EventDate[] {
        new EventDate("", CalendarEventType.General),

        new EventDate("Independence day", CalendarEventType.General),
        new EventDate("Midterm exam", CalendarEventType.General),
        new EventDate("New year's eve", CalendarEventType.General),
        new EventDate("Valentine's day", CalendarEventType.General),
        new EventDate("School trip", CalendarEventType.General),
        new EventDate("Annual exam", CalendarEventType.General),

        new EventDate("Start of senior's year", CalendarEventType.General),
        new EventDate("Independence day", CalendarEventType.General),
        new EventDate("School's art festival", CalendarEventType.General),
        new EventDate("Midterm exam", CalendarEventType.General),
        new EventDate("New year's eve", CalendarEventType.Personal),
        new EventDate("Valentine's day", CalendarEventType.Personal),
        new EventDate("Final exam", CalendarEventType.General),
        new EventDate("Prom night", CalendarEventType.Personal),

        new EventDate("Shanti's birthday", CalendarEventType.Personal, 0),
        new EventDate("Lia's birthday", CalendarEventType.Personal, 1),
        new EventDate("Siska's birthday", CalendarEventType.Personal, 2)

    };

    /// <summary>
    /// Each array has three entries, as many as ShopItem.PriceGroup has values. A favourite gift
    /// gives 25 to 35 points and a normal one 0 to 10, falling from one slot to the next.
    /// </summary>
    public static readonly int[] DateAffectionGiftFavourite = new int[] { 35, 30, 25 };
    public static readonly int[] DateAffectionGiftNormal = new int[] { 10, 5, 0 };
}
