/*
 * Shows one stage node on the map: setInfo fills name and head icon, switches to a larger boss
 * layout when maxfight is 5 or a smaller one when it is 10, lights stars and marks a never-passed
 * node. The stored index is sent to C_CopyPoint as "pointClick" when the icon is pressed.
 */
using UnityEngine;
using SimpleJSON;

public class M_Point : ModelBase
{
    public V_Point Viewer;
    public C_Point Controler;
    /// <summary>
    /// Set by setInfo or setIndex; it is the value sent on click.
    /// </summary>
    private int index;//当前接收到的id

    public M_Point()
    {
    }

    public void init()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_icon_click", new EventData(this, null)));
    }

    public void setInfo(JSONNode info, int _index)
    {
        index = _index;
        Viewer.Name.text = (string)info["name"];
        Viewer.Icon.spriteName = info["headicon"].Value;
        int maxfight = info["maxfight"].AsInt;
        // Other maxfight values keep the prefab's layout; the boss tag is switched on only in
        // these two branches.
        if (maxfight == 5)
        {
            Viewer.Bg.spriteName = "a006a";
            Viewer.Bg.MakePixelPerfect();
            Viewer.Bg.width = 108;
            Viewer.Bg.height = 108;
            Viewer.Bg.depth = 2;
            Viewer.Icon.transform.localPosition = Vector3.zero;
            Viewer.Icon.width = 120;
            Viewer.Icon.height = 120;
            Viewer.BossTag.gameObject.SetActive(true);
        }
        else if (maxfight == 10)
        {
            Viewer.Bg.spriteName = "a006a";
            Viewer.Bg.MakePixelPerfect();
            Viewer.Bg.width = 90;
            Viewer.Bg.height = 90;
            Viewer.Bg.depth = 2;
            Viewer.Icon.transform.localPosition = Vector3.zero;
            Viewer.BossTag.gameObject.SetActive(true);
            Viewer.BossTag.width = 100;
            Viewer.BossTag.height = 38;
            Viewer.BossTag.transform.localPosition = new Vector3(0, -40, 0);
        }
        Viewer.Bg.MakePixelPerfect();

        // passnums is the length of the passtimes array, not a numeric field.
        int passnums = info["passtimes"].AsArray.Count;

        // A star is shown when its winstar flag is 1 and turns white only if passnums > i; with
        // passnums 2, stars 0 and 1 go white and star 2 keeps its prefab color. Stars with other
        // flags are not hidden here.
        for (int i = 0; i < 3; i++)
        {
            if (info["winstar" + i].AsInt == 1)
            {
                Viewer.Stars[i].gameObject.SetActive(true);
                if (passnums > i)
                {
                    Viewer.Stars[i].color = Color.white;
                }
            }
        }

        // A passtime of 0, or a missing one, turns the new-node effect on.
        bool showNew = info["passtime"].AsInt == 0;
        Viewer.NewPointEffect.SetActive(showNew);
    
        Viewer.Grid.Reposition();
    }

    public void setIndex(int mIndex)
    {
        index = mIndex;
    }

    public void on_icon_click(EventData e)
    {
        _root.MVCManagerInc.send("C_CopyPoint", "pointClick", index);
    }

}
