/*
 * Process-wide singleton holding salon state: a list of finished categories kept free of
 * duplicates, a drag-permission flag set by the UI panel, and a lookup from a 1-based color index
 * to a hex color. Init must run before AddFinishedCategory, since the list starts null.
 */
using System;
using ZenmeNia;
using System.Collections.Generic;
using UnityEngine;

public class HairSalonData
{
    public List<HairsalonCategory> completeStepList;

    public bool canDrag;

	private static HairSalonData _this = null;

	public static HairSalonData Instance
	{
		get
		{
			if (_this == null)
			{
				_this = new HairSalonData();
			}
			return _this;
		}
	}

    public Color GetChangeColorByIndex(int index)
    {
        string[] colorlist = new string[]
        {
            "FFFFFFFF", //1 
            "222032FF", //2 
            "FFC46CFF", //3 
            "FDC718FF", //4 
            "FF930BFF", //5 
            "AE5600FF", //6 
            "EE4F2BFF", //7 
            "723224FF", //8 
            "90583AFF", //9 
            "C6474AFF", //10 
            "C32715FF", //11 
            "F03434FF", //12 
            "F03486FF", //13 
            "F74EF9FF", //14 
            "9912E1FF", //15 
            "672DE2FF", //16 
            "2972EAFF", //17 
            "26BEF0FF", //18 
            "36EEC8FF", //19 
            "45D746FF", //20 
            "9FD745FF" //21 
        };

        Color col = Color.white;
        // The index is 1-based, so index 1 reads the first entry and valid values run from 1 to
        // 21; the '#' prefix lets the parser read the entry as an HTML hex color.
        ColorUtility.TryParseHtmlString("#" + colorlist[index - 1], out col);

        return col;
    }

    public void Init()
    {
        completeStepList = new List<HairsalonCategory>();
    }

    public void AddFinishedCategory(HairsalonCategory category)
    {
        if (!completeStepList.Contains(category))
        {
            completeStepList.Add(category);
        }
    }
}
