/*
 * Model for one row of the favor level bonus list. setInfo shows the row number and the value,
 * picks a type label and a colored sprite from a code in the data string, and scales the value for
 * one type. setGray and setColorful switch the row between dimmed and highlighted colors.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_FavorLevelPlus : ModelBase
{
    public V_FavorLevelPlus Viewer = null;
    public C_FavorLevelPlus Controler = null;

    public void init()
    {
        
    }

    public void Destroy()
    {
    }

    public void setInfo(string str,int i)
    {
        // i is zero-based, so the first row shows 1.
        Viewer.Num.text = (i + 1).ToString();
        string[] temp = str.Split('|');
        // The type code is the second character of the first field, e.g. "x4" gives "4"; the field
        // needs at least two characters.
        string type = temp[0].Substring(1, 1);
        Viewer.Value.text = temp[2];
        switch (type)
        {
            case "1":
                Viewer.Type.text = _root.getLanguageByCode(10111);
                Viewer.Red.spriteName = "btn_004";
                break;
            case "2":
                Viewer.Type.text = _root.getLanguageByCode(10106);
                Viewer.Red.spriteName = "btn_003";
                break;
            case "3":
                Viewer.Type.text = _root.getLanguageByCode(10107);
                Viewer.Red.spriteName = "btn_005";
                break;
            case "4":
                Viewer.Type.text = _root.getLanguageByCode(10105);
                // For type "4" the shown value is ten times the raw number: "15" shows as "150".
                Viewer.Value.text = (int.Parse(temp[2]) * 10).ToString();
                Viewer.Red.spriteName = "btn_002";
                break;
            // An unknown code leaves the type label and sprite as they were, though the value is
            // still set.
            default:
                break;
        }
    }

    public void setGray()
    {
        Viewer.Num.color = Color.gray;
        Viewer.Type.color = Color.gray;
        Viewer.Value.color = Color.gray;
        Viewer.Red.color = Color.gray;
    }

    public void setColorful()
    {
        Viewer.Num.color = new Color(0f / 255f, 125f / 255f, 0f / 255f, 1f);
        Viewer.Type.color = new Color(255f / 255f, 241f / 255f, 62f / 255f, 1);
        Viewer.Value.color = new Color(255f / 255f, 241f / 255f, 62f / 255f, 1);
        Viewer.Red.color = Color.white;
    }
}
