/*
 * Drives the reward mailbox screen. It asks the server for pages of reward mail with code 21-1 and
 * builds one RewardCenterItem row per entry. It also handles the replies to a single claim (21-7)
 * and to claim-all (21-8). Replies arrive under the three event names registered in init, and each
 * name matches one of the three Php_ handlers. Rows build up across pages in _itemList, and
 * itemNum gives the next row's slot, so each later page is added below the earlier ones. Destroy
 * must run to remove those three event names again.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_RewardCenter : ModelBase
{
    public C_RewardCenter Controler;
    public V_RewardCenter Viewer;

    /// <summary>
    /// Every row built so far, across all loaded pages; claim-all relabels each of them.
    /// </summary>
    private List<RewardCenterItem> _itemList = new List<RewardCenterItem>();
    /// <summary>
    /// Page number sent with each 21-1 request; it starts at 1 and only the More button advances
    /// it.
    /// </summary>
    private int _page = 1;
    /// <summary>
    /// Count of rows already placed, used as the first slot index when the next page arrives.
    /// </summary>
    private int itemNum = 0;

    public void init()
    {
        // Each handler's name must stay equal to its event name, and Destroy removes the same
        // three names.
        EventCenter.instance().asyn_add(this, "Php_21_1");
        EventCenter.instance().asyn_add(this, "Php_21_7");
        EventCenter.instance().asyn_add(this, "Php_21_8");

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click"));
        Viewer.InstructionCloseBtn.onClick.Add(new EventDelegate(this, "on_close_instruction_click"));
        Viewer.MoreBtn.onClick.Add(new EventDelegate(this, "on_more_click"));
        Viewer.ReceiveAllBtn.onClick.Add(new EventDelegate(this,"on_receive_all_click"));

        // The first page is requested as soon as the buttons are wired.
        sendPhp();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_21_1");
        EventCenter.instance().remove(this, "Php_21_7");
        EventCenter.instance().remove(this, "Php_21_8");
    }

    private void sendPhp()
    {
        JSONNode json = new JSONClass();
        json["code"] = "21-1";
        json["data"]["type"] = "reward";
        json["data"]["page"] = _page + "";
        json["data"]["pagesize"] = "10";
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void Php_21_1(EventData e)
    {
        JSONNode json = e.Data as JSONNode;
        // content.maillist holds the entries of the requested page, which are added to the
        // existing rows rather than replacing them.
        JSONArray maillist = json["content"]["maillist"] as JSONArray;
        setItemList(maillist);
    }

    private void Php_21_7(EventData e)
    {
        JSONNode json = e.Data as JSONNode;

        JSONNode rewardsJson = json["content"]["rewards"];
        RewardData rewardData = new RewardData();
        rewardData.init(_root, rewardsJson);

        // A claim reply opens a separate reward window under the NGUI root, registered with the
        // MVC manager as C_RewardWindow and filled with the parsed rewards; the purse is then
        // refreshed from the same reply.
        Transform rewardWindow = Instantiate(Viewer.RewardWindow) as Transform;
        rewardWindow.parent = SceneConfig.ins.NGUIRoot;
        rewardWindow.localScale = Vector3.one;
        rewardWindow.localPosition = Vector3.zero;
        C_RewardWindow control = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", control);
        control.Build(rewardWindow.gameObject, transform);
        control.Modeler.setInfo(rewardData);

        JSONNode purseJson = json["content"]["purse"];
        _root.RefreshPurse(purseJson);
    }

    private void Php_21_8(EventData e)
    {
        JSONNode json = e.Data as JSONNode;
        
        JSONNode rewardsJson = json["content"]["rewards"];
        RewardData rewardData = new RewardData();
        rewardData.init(_root, rewardsJson);

        JSONNode purseJson = json["content"]["purse"];
        _root.RefreshPurse(purseJson);

        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10567));
        // No per-mail result is read here; every row loaded so far is switched to its claimed
        // look.
        change_itemList_button();
    }

    #region 按钮事件处理

    private void on_close_click()
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
    }

    private void on_close_instruction_click()
    {
        Viewer.InstructionPanel.SetActive(false);
    }

    private void on_more_click()
    {
        JSONNode json = new JSONClass();
        json["code"] = "21-1";
        json["data"]["type"] = "reward";
        // Pre-increment makes this request ask for the next page, so after the first load _page
        // becomes 2.
        json["data"]["page"] = (++_page) + "";
        json["data"]["pagesize"] = "10";
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void on_receive_all_click()
    {
        // A full bag blocks the request; is_bag_full has already shown the matching tip.
        if (is_bag_full())
        {
            return;
        }

        JSONNode json = new JSONClass();
        json["code"] = "21-8";
        // Claim-all sends no mail id, unlike the single claim in RewardCenterItem.
        json["data"] = "";
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    #endregion

    #region 功能函数

    private void setItemList(JSONArray jsonArry)
    {
        int len = jsonArry.Count;
        // An empty page shows a tip and leaves the layout and the More button as they are.
        if (len == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10568));
            return;
        }

        // Row i sits at y = 115 - 208*i, with the More button 140 below the last row. With itemNum
        // 10 and 3 new entries, the rows land at -1965, -2173 and -2381, and the button at -2521.
        int MinY = -208;
        // i continues from itemNum to place each row, while jsonArrayIndex walks the page from 0.
        int jsonArrayIndex = 0;
        for (int i = itemNum; i < (itemNum + len); i++)
        {
            Transform tempMc = Instantiate(Viewer.Item) as Transform;
            tempMc.parent = Viewer.ScrollView.transform;
            tempMc.localScale = Vector3.one;
            tempMc.localPosition = new Vector3(0, 115 + MinY * i, 0);
            Viewer.MoreBtn.transform.localPosition = new Vector3(0, 115 + MinY * i - 140, 0);

            JSONNode json = jsonArry[jsonArrayIndex];
            RewardCenterItem rewardCenter = tempMc.GetComponent<RewardCenterItem>();
            rewardCenter.init(json);
            _itemList.Add(rewardCenter);

            jsonArrayIndex++;
        }

        Viewer.MoreBtn.gameObject.SetActive(true);
        itemNum = itemNum + len;
    }

    private void show_instrunction(JSONNode json)
    {
        // Expects the content and day keys that RewardCenterItem.init writes into its node.
        Viewer.InstructionContent.text = json["content"];
        Viewer.InstructionDay.text = json["day"];
        Viewer.InstructionPanel.SetActive(true);
    }

    private void destroyItemList()
    {
        // Destroys each row's GameObject; the list itself keeps its entries.
        if (_itemList != null)
        {
            foreach (RewardCenterItem item in _itemList)
            {
                item.Destroy();
            }
        }
    }

    private bool is_bag_full()
    {
        int fullState = _root.BagDataInc.checkBagFull();
        if (fullState == 1)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10019));
        }
        else if (fullState == 2)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10020));
        }
        else if (fullState == 3)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10021));
        }
        else if (fullState == 4)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10022));
        }
        else if (fullState == 0)
        {
            return false;
        }
        return true;
    }

    private void change_itemList_button()
    {
        // Status 1 is the claimed state in setReceiveBtnStatus, which disables each button.
        foreach (RewardCenterItem item in _itemList)
        {
            item.setReceiveBtnStatus("1");
        }
    }

    #endregion
}
