/*
 * The game's enums. Their values go into SQL filters, array indexes and save data, so the order
 * is fixed: relationships rise from Friend (a new heroine) to Girlfriend, and the ending response
 * that Helper.CalculateEnding gives (1 or 2) is Decline or Accept.
 */
public enum TalkType {
    Prolog,
    Casual,
    Affection,
    CalendarEvent,
    Ending
}

public enum EndingType {
    Question,
    Decline,
    Accept,
    Epilog
}

public enum CalendarEventType {
    General,
    Personal
}

public enum HeroineRelationship {
    None = -1,
    Friend,
    BestFriend,
    Crush,
    Girlfriend
}

/// <summary>
/// Build indexes of the scenes loaded by name. A minigame's end leads back into the game that
/// launched it from the phone: the room, where the phone's own exit leads too.
/// </summary>
public enum SceneActivityMap {
    MainMenu = 5
}
