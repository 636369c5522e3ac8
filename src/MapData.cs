/*
 * Creates one button position per sub-location, with x fixed at 128 and y starting at -128 and
 * falling by 64 each, so the third is (128, -256).
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MapData
{
    public List<List<int>> subLocationBtnPos = new List<List<int>>();

    public MapData(int subLocCapacity)
    {
        for (int i = 0; i < subLocCapacity; i++)
        {
            subLocationBtnPos.Add(new List<int>(2) {128, -128 - (64 * i) });
        }
    }
}
