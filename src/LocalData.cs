/*
 * Holds a static map from slot number to save data, with an initial capacity of 30.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LocalData
{
    public static Dictionary<int, SaveGameData> saveGameDatas = new Dictionary<int, SaveGameData>(Constant.TotalSaveSlot);
}
