/*
 * Shows one target entry in a list. setinfo sets a slide-in tween offset by page, marks the entry
 * when the current user owns it, tints the button by the airship's quality from the local
 * sg_flying table, lights one helper icon per helper, and starts a one-second countdown. When the
 * countdown reaches zero it broadcasts the flying id, the entry id and the location through
 * EventCenter. A click broadcasts the remaining time and the full data, and init must run first to
 * wire the button.
 */
using UnityEngine;
using SimpleJSON;
public class M_DragonItem : ModelBase {

    public V_DragonItem Viewer;
    public C_DragonItem Controler;
    public JSONNode info;
    int reminedtime;
    int statu;
    int location;
    int tab;
    int flying_id;      //飞艇ID
    int cur_location;       //目标位置
    /// <summary>
    /// Holds the raw "id" node from the data, broadcast as "UserFlyingId" when the countdown ends.
    /// </summary>
    JSONNode ScoketId;  //动态id

    string icon;
    C_DragonInfo dragoninfo;
    int quality;
    JSONArray user_flying_id;
    bool buttonSwitch;

    public void init()
    {
        user_flying_id = new JSONArray();
        Viewer.button.onClick.Add(new EventDelegate(this, "on_button_click", new EventData(this, null)));
    }

    public void setinfo(int Tab, JSONNode _data,int Statu,Vector3 localposition,int page,int Location = -1) //Statu  0-已领取，1-目标开启，2-目标关闭
    {
        // Example for page 1 and x = 100: the tween starts at x = -1400 and lasts 1.5 seconds, so
        // later pages slide in from farther away and take longer.
        Viewer.tween.from.x = localposition.x - 500 - page * 1000;
        Viewer.tween.from.y = localposition.y;
        Viewer.tween.from.z = 0;

        Viewer.tween.to.x = localposition.x;
        Viewer.tween.to.y = localposition.y;
        Viewer.tween.to.z = 0;

        Viewer.tween.duration = (float)1.0 + (float)0.5 * page; 
        info = _data;
        statu = Statu;
        location = Location;
        tab = Tab;
        cur_location = _data["location"].AsInt;
        int user_id = _data["user_id"].AsInt;
        // Compares the entry's owner with the logged-in user's id to toggle the "mine" marker.
        if (user_id == _root.UserInfo["id"].AsInt)
        {
            Viewer.mine.gameObject.SetActive(true);
        }
        else
        {
            Viewer.mine.gameObject.SetActive(false);
        }
        reminedtime = _data["remainseconds"].AsInt;
        Viewer.name.text = (string)_data["userinfo"]["nickname"];
        flying_id = _data["flying_id"].AsInt;
        this.ScoketId = _data["id"];

        string qxsql = "SELECT * FROM sg_flying WHERE id IN (" + this.flying_id + ") ";
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, qxsql);
        while (qr.Step())
        {
            // If several rows match, the last row's quality wins; if none match, the previous
            // quality stays. Values outside 1–6 leave the button colour unchanged.
            this.quality = qr.GetInteger("quality");
        }
        qr.Release();

        switch (this.quality)
        {
            case 1:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(1.0f, 1.0f, 1.0f); break;
            case 2:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(142 / 255.0f, 1.0f, 167 / 255.0f); break;
            case 3:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(137 / 255.0f, 216 / 255.0f, 1.0f); break;
            case 4:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(241 / 255.0f, 154 / 255.0f, 1); break;
            case 5:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(1, 193 / 255.0f, 126 / 255.0f); break;
            case 6:
                Viewer.button.GetComponent<UIButton>().defaultColor = new Color(1, 133 / 255.0f, 136 / 255.0f); break;
        }

        JSONArray helpdata = _data["helpdata"] as JSONArray;
        int _count =helpdata.Count;
        for (int i = 0; i < _count; i++)
        {
            // Viewer.help needs at least as many icons as there are helpers.
            Viewer.help[i].gameObject.SetActive(true);
        }
        if (_count > 0)
        {
            Viewer.flash.gameObject.SetActive(true);
        }
        else
        {
            Viewer.flash.gameObject.SetActive(false);
        }
        if (Viewer)
        {
        CancelInvoke("Timer");
        InvokeRepeating("Timer", 0, 1);
        }
    }

    public void Timer()   //界面刷新时间
    {
        // The three broadcasts fire once, because the timer is cancelled in the same tick; the
        // first tick runs at once, as InvokeRepeating has a delay of 0.
        if (reminedtime <= 0)
        {
            CancelInvoke("Timer");
            Viewer.Flytime.text = string.Empty;

            EventCenter.instance().send(this, "ShowSocketId", flying_id);
            EventCenter.instance().send(this, "UserFlyingId", this.ScoketId);  
            EventCenter.instance().send(this, "ShowLocation", this.cur_location);
            
        }
        else
        {
            Viewer.Flytime.text = StringUtil.getFormatTime(reminedtime); //倒计时
            reminedtime--;
        }
    }

    public void on_button_click(EventData e)
    {
        // Sends the remaining time before the data, so listeners get the current countdown before
        // they receive "Show".
        EventCenter.instance().send(this, "ShowTime", reminedtime);
        EventCenter.instance().send(this, "Show", info);
    }
}
