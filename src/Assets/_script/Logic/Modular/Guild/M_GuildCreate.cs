/*
 * Runs the guild list and guild creation screen. init wires the buttons and subscribes to three
 * server replies, and setTag picks the mode and requests the first page of guilds. List requests
 * ("36-1") go out through getGuildList with the current page, and Php_36_1 adds the returned rows
 * through setList before advancing nowPage. The shared search, more and ranking flags decide
 * whether a reply clears the list, appends to it or is ignored. Destroy removes the subscriptions
 * that init added.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
/*
 * 联盟创建
 */
public class M_GuildCreate : ModelBase
{   
    
    /// <summary>
    /// Assigned from outside; init and every handler use Viewer, so it must be set before init
    /// runs.
    /// </summary>
    public V_GuildCreate Viewer;
    public C_GuildCreate Controler;

    //0 联盟列表 1 创建联盟
    private int markTag;
    //搜索列表的页数
    private int nowPage;
    //C_GuildCreateItem 的list
    private List<C_GuildCreateItem> controlList;
    //点击的联盟在  controlList 中的下标
    private int clickIndex;
    //是否执行了搜索
    private bool isSearch;
    //在搜索的情况下，搜索的内容
    private string searchName;
    //是否点击了 查看更多
    private bool isMore;
    //是否点击了查看排行榜
    private bool isRanking;

    public M_GuildCreate()
    {
    }

    /// <summary>
    /// Must run before setTag, because setList adds to controlList and the reply handlers are only
    /// subscribed here.
    /// </summary>
    public void init()
    {
        nowPage = 1;
        isSearch = false;
        isRanking = false;
        isMore = false;
        controlList = new List<C_GuildCreateItem>();
        // Each delegate names its handler method as a string; the third EventData argument becomes
        // e.Data, such as true or false for the create panel and "gold" or "copper" for the create
        // type.
        Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_back_click", new EventData(this, null)));
        Viewer.MoreBtn.onClick.Add(new EventDelegate(this, "on_MoreBtn_click", new EventData(this, null)));
        Viewer.SearchBtn.onClick.Add(new EventDelegate(this, "on_SearchBtn_click", new EventData(this, null)));
        Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_RankingBtn_click", new EventData(this, null)));

        Viewer.CreateBtn.onClick.Add(new EventDelegate(this, "on_showhide_click", new EventData(this, null, true)));
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_showhide_click", new EventData(this, null, false)));
        Viewer.GoldCreateBtn.onClick.Add(new EventDelegate(this, "on_CreateBtn_click", new EventData(this, null, "gold")));
        Viewer.CoinCreateBtn.onClick.Add(new EventDelegate(this, "on_CreateBtn_click", new EventData(this, null, "copper")));
        
        // Each subscribed name matches the public handler method of the same name below.
        EventCenter.instance().asyn_add(this, "Php_36_1");
        EventCenter.instance().asyn_add(this, "Php_36_3");
        EventCenter.instance().asyn_add(this, "Php_36_5");
    }

    private void on_back_click(EventData e)
    {
        // In list mode (0), Back returns to the guild main screen and closes this one; in any
        // other mode it loads the Home config instead.
        if (markTag == 0)
        {
            //返回到联盟主页
            _root.MVCManagerInc.add_control("C_GuildMain", null);
            //移除当前窗口
            _root.MVCManagerInc.del_control("C_GuildCreate");
        }
        else
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
        }
    }

    public void setTag(int tag)
    {
        markTag = tag;
        if (markTag == 0)
        {
            // List mode hides the create button and asks the C_GuildMain model to refresh with 5;
            // the 'as' cast result is used directly, so that model must already exist.
            Viewer.CreateBtn.gameObject.SetActive(false);
            // 访问联盟列表的时候，请求联盟主页
            (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(5);
        }
        else
        {
            Viewer.CreateBtn.gameObject.SetActive(true);
        }
        //获取联盟列表   
        getGuildList();
    }

    public void on_MoreBtn_click(EventData e)
    {
        // isMore stops setList from clearing rows, and nowPage is not reset, so the next page is
        // appended under the current rows.
        isMore = true;
        if (isSearch)
        {
            getGuildList(searchName);
        }
        else
        {
            getGuildList();
        }
    }

    public void on_RankingBtn_click(EventData e)
    {
        // While set, the next 36-1 reply is dropped by Php_36_1 instead of being added to the
        // list.
        isRanking = true;
        C_RankingWindow c = new C_RankingWindow();
        _root.MVCManagerInc.add_control("C_RankingWindow", c);
        c.Modeler.setView(true);
        c.Modeler.setRankingType(3);
    }

    public void on_showhide_click(EventData e)
    {
        bool v = (bool)e.Data;
        Viewer.CreateObj.SetActive(v);
    }

    public void on_CreateBtn_click(EventData e)
    {
        string type = (string)e.Data;
        string name =  Viewer.GuildInputName.value.Trim();
        // Because of Trim, a name of only spaces counts as empty and shows tip 10223 instead of
        // sending a request.
        if (name == string.Empty)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10223));
        }
        else
        {
            JSONNode json = new JSONClass();
            json["code"] = "36-3";
            json["data"] = new JSONClass();
            json["data"]["name"] = name;
            json["data"]["type"] = type;
            _root.NetProxyInc.send_to_socket_php(json, true);
        }
    }

    public void Php_36_3(EventData e)
    {
        JSONNode json = e.Data as JSONNode;
        JSONNode content = json["content"];
        // On success the purse and team_id are updated before the Guild screen is opened.
        _root.RefreshPurse(content["purse"]);
        _root.UserInfo["team_id"] = content["teaminfo"]["id"];
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10224));
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
    }

    public void on_SearchBtn_click(EventData e)
    {   
        string keyword = Viewer.SearchInput.value.Trim();
        if (keyword == string.Empty)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10225));
        }
        else
        {
            // A new search restarts at page 1 and clears isMore, so setList wipes earlier rows
            // before it shows the results.
            nowPage = 1;
            isSearch = true;
            isMore = false;
            searchName = keyword;
            getGuildList(keyword);
        }
    }

    /// <summary>
    /// An empty keyword requests the list without a filter.
    /// </summary>
    private void getGuildList(string keyword = "")
    {
        //查询联盟
        JSONNode json = new JSONClass();
        json["code"] = "36-1";
        json["data"] = new JSONClass();
        json["data"]["keyword"] = keyword;
        json["data"]["page"].AsInt = nowPage;
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    public void Php_36_1(EventData e)
    {
        if (isRanking)
        {
            // The flag flips back to false, so only one reply is skipped.
            isRanking = !isRanking;
            return;
        }
        JSONNode json = e.Data as JSONNode;
        JSONArray jsonList = json["content"]["teamlist"] as JSONArray;

        setList(jsonList);
        // The page count increments after setList, so setList sees the page just shown: page 1
        // resets the scroll, and then nowPage becomes 2. It also increments when the reply is
        // empty.
        nowPage++;
    }

    /// <summary>
    /// Joins the leave guild.
    ///  申请 apply  操作 cancel
    /// </summary>
    /// <param name="team_id">团队的ID</param>
    /// <param name="operation">状态</param>
    public void join_leave_guild(int team_id, string operation, int mIndex)
    {
        // Only the last clicked index is kept, and Php_36_5 uses it to find the row to refresh.
        clickIndex = mIndex;
        JSONNode json = new JSONClass();
        json["code"] = "36-5";
        json["data"] = new JSONClass();
        json["data"]["type"] = operation;
        json["data"]["team_id"].AsInt = team_id;
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    public void Php_36_5(EventData e)
    {
        C_GuildCreateItem c = controlList[clickIndex];
        c.Modeler.refreshBtn();
    }

    private void cleanList()
    {
        for (int i = 0, n = controlList.Count; i < n; i++)
        {
            C_GuildCreateItem c = controlList[i];
            c.Destroy();
        }
        controlList.Clear();
        // MoreBtn is moved out of Wrap before DetachChildren, so it is not detached along with the
        // old rows.
        Viewer.MoreBtn.transform.parent = Viewer.ScrollView.transform;
        Viewer.Wrap.transform.DetachChildren();
    }

    private void setList(JSONArray datas)
    {
        // Only the first page of a search clears the list; plain list pages and More pages append.
        if (isSearch && !isMore)
        {
            cleanList();
        }
        int n = datas.Count;
        // An empty reply shows tip 10226 and leaves the existing rows and MoreBtn where they are.
        if (n == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10226));
            return;
        }   
        Transform wrap = Viewer.Wrap.transform;
        // New rows continue after the existing ones. For example, with 10 rows already shown, the
        // third new row is named "13" and placed at y = -12 * itemSize.
        int start = controlList.Count;
        for (int i = 0; i < n; i++)
        {
            Transform item = UnityEngine.Object.Instantiate(Viewer.GuildCreateItem) as Transform;
            item.name = (start + i + 1).ToString();
            item.parent = wrap;
            item.localPosition = new Vector3(0, -(start + i) * Viewer.Wrap.itemSize, 0);
            item.localScale = Vector3.one;
            C_GuildCreateItem c = new C_GuildCreateItem();
            c.Build(item.gameObject, transform);
            // controlList.Count before Add equals start + i, which is the index that
            // join_leave_guild later passes back as clickIndex.
            c.Modeler.setInfo(datas[i], controlList.Count, markTag);
            controlList.Add(c);
        }
        // MoreBtn goes one slot below the last row. With start 10 and n 10, it sits at -20 *
        // itemSize, and maxIndex 21 covers the 20 rows plus the button.
        Viewer.MoreBtn.transform.parent = Viewer.Wrap.transform;
        Viewer.MoreBtn.transform.localPosition = new Vector3(0, -(start + n) * Viewer.Wrap.itemSize, 0);
        Viewer.Wrap.minIndex = 1;
        Viewer.Wrap.maxIndex = start + n + 1;
        Viewer.Wrap.SortBasedOnScrollMovement();

        // Later pages spring the panel to -(n + 2) * itemSize, so with n = 10 it moves to -12 *
        // itemSize; the first page only resets the scroll position.
        if (nowPage > 1)
        {
            Vector3 mVec = new Vector3(0, - (n + 2) * Viewer.Wrap.itemSize, 0);
            SpringPanel.Begin(Viewer.ScrollView.gameObject, mVec, 13);
        }
        else
        {
            Viewer.ScrollView.ResetPosition();
        }
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_36_1");
        EventCenter.instance().remove(this, "Php_36_3");
        EventCenter.instance().remove(this, "Php_36_5");
    }
}
