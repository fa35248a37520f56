/*
 * One row of the reward mailbox. init reads a mail entry (title, send time, reward list, id and
 * claim flag), fills the labels, builds an icon per reward and sets the claim button. Clicking
 * claim checks the bag, sends a 21-7 request with this mail's id and marks the row claimed at
 * once. Clicking check forwards the stored node, with its content and day text, to C_RewardCenter.
 * _root is taken in Awake, so init relies on Awake having run first.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class RewardCenterItem : MonoBehaviour
{
    private MainCore _root;
    public UILabel Title;
    public UILabel Day;
    public MVCEventTrigger RecieveBtn;
    public MVCEventTrigger CheckBtn;
    public Transform Item;
    public UIGrid Grid;
    public UIScrollView ScrollView;

    /// <summary>
    /// Set to the mail entry in init and reused as the payload for the check button.
    /// </summary>
    private JSONNode _json = new JSONClass();
    private string _userMailId;
    private string _status = null;

    private void Awake()
    {
        _root = SceneConfig.ins._root;
    }

    public void init(JSONNode json)
    {
        _json = json;

        RecieveBtn.onClick.Add(new EventDelegate(this, "on_receive_click"));
        CheckBtn.onClick.Add(new EventDelegate(this, "on_check_click"));

        String tTitle = json["title"];
        // sendtime must be a numeric string of seconds, since long.Parse throws otherwise.
        long tSendTime = long.Parse((String)json["sendtime"]);
        String tRewardData = json["rewarddata"];
        _userMailId = json["id"];
        // ispull carries the claim flag; only "1" changes the button.
        _status = json["ispull"];

        Title.text = tTitle;
        String tDay = get_day(tSendTime);
        Day.text = tDay;

        // _json is the same node as json, so this writes the day text into the mail entry itself,
        // where show_instrunction reads it.
        _json["content"] = json["content"];
        _json["day"] = tDay;

        setItemList(tRewardData);
        setReceiveBtnStatus(_status);
    }

    private String get_day(long sendTime)
    {
        // Elapsed days come from adding the gap to server time onto DateTime's zero point. A gap
        // of 90000 s lands on day 2 of year 1, giving 1 day. Any gap under 86400 s gives 0 and the
        // text for code 10171.
        long now = long.Parse((string)_root.UserInfo["servertime"]);
        DateTime time = new DateTime();
        DateTime tt = time.AddSeconds(Mathf.Abs(now - sendTime));
        Int32 getDay = tt.DayOfYear;
        getDay -= 1;
        string strDay;
        if (getDay == 0)
        {
            strDay = _root.getLanguageByCode(10171);
        }
        else
        {
            strDay = getDay + _root.getLanguageByCode(10285);
        }
        return strDay;
    }

    private void setItemList(String rewardsData)
    {
        if (rewardsData == null)
        {
            return;
        }

        // rewarddata is a comma-separated list; each piece becomes one C_CommonIcon on a clone of
        // Item under Grid.
        String[] tDatas = rewardsData.Split(',');
        foreach (String itemRewardData in tDatas)
        {
            Transform tempMc = Instantiate(Item) as Transform;
            tempMc.parent = Grid.transform;
            tempMc.localScale = Vector3.one;
            C_CommonIcon commonIcon = new C_CommonIcon();
            commonIcon.Build(tempMc.gameObject, transform);
            commonIcon.Modeler.setRewardInfo(itemRewardData);
        }

        // Layout and scroll position are reset once, after all icons are added.
        Grid.Reposition();
        ScrollView.ResetPosition();
    }

    public void setReceiveBtnStatus(String status)
    {
        // Only "1" changes anything: the collider is disabled so the button takes no more clicks,
        // and the button is tinted and relabelled. Any other value leaves the button as built.
        if (status == "1")
        {
            RecieveBtn.transform.GetComponent<BoxCollider>().enabled = false;
            RecieveBtn.transform.GetComponent<UISprite>().color = Color.blue;
            RecieveBtn.transform.Find("btn1text").GetComponent<UILabel>().text = _root.getLanguageByCode(10202);
        }
    }

    private void on_check_click()
    {
        _root.MVCManagerInc.send("C_RewardCenter", "show_instrunction", _json);
    }

    private void on_receive_click()
    {
        if (is_bag_full())
        {
            return;
        }

        JSONNode json = new JSONClass();
        json["code"] = "21-7";
        json["data"]["user_mail_id"] = _userMailId;
        _root.NetProxyInc.send_to_socket_php(json, true);

        // The row is marked claimed as soon as the request is sent, without waiting for the reply.
        _status = "1";
        setReceiveBtnStatus(_status);
    }

    public void Destroy()
    {
        // Removes the whole row; M_RewardCenter calls this through destroyItemList.
        if (gameObject != null)
        {
            Destroy(gameObject);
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
        else if (fullState == 5)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1028));
        }
        else if (fullState == 0)
        {
            return false;
        }
        return true;
    }
}
