/*
 * A pop-up action menu for one guild member. initData uses the viewer's guild rank and the
 * target's rank to choose which buttons show, their labels, the panel height and a numeric signal.
 * on_btns_click then maps each button index plus that signal to an action. An action sends a
 * request through NetProxyInc, opens another MVC control (chat, battle proxy or password check),
 * or first shows a TipPanel for confirmation. Awake subscribes to two server events, and
 * on_close_click unsubscribes them and destroys the panel.
 */
using UnityEngine;
public class GuildJunwu : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger[] Btns;
    public UILabel[] BtnLabels;
    public UISprite Bg1;
    public UISprite Bg2;
    public UISprite Bg3;
    private int userid;
    /// <summary>
    /// Menu case from 1 to 7, set in initData and read by on_btns_click to decide what each button
    /// index does. It is 0 until initData runs.
    /// </summary>
    private int signal;
    private string username;
    public Transform tipPanel;
    private MainCore _root;
    /// <summary>
    /// Set only by onTransferConfirm, so other sendCodeJunwu requests carry the value assigned in
    /// Awake.
    /// </summary>
    private string pwd;
    /// <summary>
    /// These label sets are rebuilt from language codes on every initData call. Being static, they
    /// are shared by all instances.
    /// </summary>
    private static string[] arr1;
    private static string[] arr4;
    private static string[] arr2;
    private static string[] arr3;
    private static string[] arr5;
    private static string[] arr6;
    private static System.Collections.Generic.Dictionary<string, int> ir;
    public void Awake()
    {
        this.pwd = string.Empty;
        EventCenter.instance().asyn_add(this, "Php_36_30");
        EventCenter.instance().asyn_add(this, "Php_14_2");
        this.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        int row = this.Btns.Length;
        // Each button passes its index as the EventData name, which on_btns_click switches on as
        // "0" to "5".
        for (int i = 0; i < row; i++)
        {
            this.Btns[i].onClick.Add(new EventDelegate(this, "on_btns_click", new EventData(this, i.ToString())));
        }
    }
    /// <summary>
    /// The shared close path, which the action methods call once they have acted.
    /// </summary>
    public void on_close_click()
    {
        EventCenter.instance().remove(this, "Php_36_30");
        EventCenter.instance().remove(this, "Php_14_2");
        Object.Destroy(this.gameObject);
    }
    void on_btns_click(EventData e)
    {
        // A button index means different things depending on signal. For example, with signal 6
        // (rank-2 viewer, rank-0 target), index 2 sends appoint, 3 asks for a password to
        // transfer, 4 asks to confirm remove, and 5 opens chat.
        switch (e.Name)
        {
            case "0":
                {
                    // Signal 1 is the viewer's own entry, where the single button sends quit. Any
                    // other signal uses index 0 to start Qiecuo with the target.
                    if (this.signal == 1)
                    {
                        this.sendCodeQuit();
                    }
                    else
                    {
                        this.sendCodeQiecuo();
                    }
                    break;
                }
            case "1":
                {
                    this.sendCodeAddFriends();
                    break;
                }
            case "2":
                {
                    if (this.signal == 5)
                    {
                        this.onImpeachClick();
                    }
                    else
                    {
                        if (this.signal == 6)
                        {
                            this.sendCodeJunwu("appoint");
                        }
                        else
                        {
                            if (this.signal == 7)
                            {
                                this.sendCodeJunwu("unseat");
                            }
                            else
                            {
                                if (this.signal == 2 || this.signal == 4)
                                {
                                    this.sendCodeChat();
                                }
                                else
                                {
                                    if (this.signal == 3)
                                    {
                                        this.onRemoveClick();
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            case "3":
                {
                    if (this.signal == 3 || this.signal == 5)
                    {
                        this.sendCodeChat();
                    }
                    else
                    {
                        if (this.signal == 6 || this.signal == 7)
                        {
                            this.onTransferClick();
                        }
                    }
                    break;
                }
            case "4":
                {
                    if (this.signal == 6 || this.signal == 7)
                    {
                        this.onRemoveClick();
                    }
                    break;
                }
            case "5":
                {
                    if (this.signal == 6 || this.signal == 7)
                    {
                        this.sendCodeChat();
                    }
                    break;
                }
        }
    }
    void onTransferClick()
    {
        // Transfer requires a password, so a password control opens first and the request is sent
        // only from its confirm callback.
        C_GuildPasswordValid ctl = new C_GuildPasswordValid();
        this._root.MVCManagerInc.add_control("C_GuildPasswordValid", ctl);
        ctl.Modeler.setInfo(string.Empty, 5);
        int parentDepth = base.transform.GetComponent<UIPanel>().depth;
        // One above this panel's depth, so the password dialog draws on top of the menu.
        ctl.Viewer.transform.GetComponent<UIPanel>().depth = parentDepth + 1;
        ctl.Modeler.confirm = onTransferConfirm;
    }
    void onTransferConfirm(string _pwd)
    {
        // Kept so that sendCodeJunwu puts it in the transfer request.
        this.pwd = _pwd;
        this.sendCodeJunwu("transfer");
        this.on_close_click();
    }
    void onImpeachClick()
    {
        // A confirmation prompt built from the tipPanel prefab and placed as a child at the panel
        // centre. The request goes out only through onImpeachConfirm.
        var tipItem = Instantiate(this.tipPanel) as Transform;
        tipItem.parent = this.transform;
        tipItem.localScale = Vector3.one;
        tipItem.localPosition = Vector3.zero;
        var tipC = tipItem.GetComponent<TipPanel>();
        tipC.confirm = onImpeachConfirm;
        tipC.init(this._root.getLanguageByCode(10059), this._root.getLanguageByCode(10212) + "\n" + this._root.getLanguageByCode(10213));
    }
    void onImpeachConfirm()
    {
        this.sendCodeJunwu("impeach");
        this.on_close_click();
    }
    void onRemoveClick()
    {
        var tipItem = Instantiate(this.tipPanel) as Transform;
        tipItem.parent = this.transform;
        tipItem.localScale = Vector3.one;
        tipItem.localPosition = Vector3.zero;
        var tipC = tipItem.GetComponent<TipPanel>();
        tipC.confirm = onRemoveConfirm;
        // Same prompt pattern as impeach, but the message includes the target's name.
        tipC.init(this._root.getLanguageByCode(10059), this._root.getLanguageByCode(10214) + this.username + this._root.getLanguageByCode(10207));
    }
    void onRemoveConfirm()
    {
        this.sendCodeJunwu("remove");
        this.on_close_click();
    }
    void sendCodeChat()
    {
        C_Chat ctl = new C_Chat();
        this._root.MVCManagerInc.add_control("C_Chat", ctl);
        // Opens the chat control preset with the target's username, then closes this menu.
        ctl.Modeler.setTabTemp(1, this.username, false);
        this.on_close_click();
    }
    void sendCodeAddFriends()
    {
        // This does not close the menu. The panel closes when the Php_14_2 reply arrives.
        SimpleJSON.JSONNode temJSON = new SimpleJSON.JSONClass();
        temJSON["code"] = "14-2";
        temJSON["data"] = new SimpleJSON.JSONClass();
        temJSON["data"]["friend_user_id"] = this.userid.ToString();
        this._root.NetProxyInc.send_to_socket_php(temJSON, true);
    }
    void sendCodeQuit()
    {
        SimpleJSON.JSONNode temJSON = new SimpleJSON.JSONClass();
        temJSON["code"] = "36-40";
        temJSON["data"] = new SimpleJSON.JSONClass();
        this._root.NetProxyInc.send_to_socket_php(temJSON, true);
    }
    void Php_36_30(EventData _v)
    {
    }
    void Php_14_2(EventData _v)
    {
        // This is the reply to the add-friend request: code 0 shows a tip, and the menu closes
        // whatever the code.
        var nodeGet = _v.Data as SimpleJSON.JSONNode;
        var code = nodeGet["code"].AsInt;
        if (code == 0)
        {
            SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10215));
        }
        this.on_close_click();
    }
    void sendCodeQiecuo()
    {
        var ctl = new C_BattleProxy();
        this._root.MVCManagerInc.add_control("C_BattleProxy", ctl);
        SimpleJSON.JSONNode temJSON = new SimpleJSON.JSONClass();
        temJSON["code"] = "36-30";
        // Unlike the other requests, user_id sits at the top level instead of under "data", and
        // the request goes to the C_BattleProxy control rather than to NetProxyInc.
        temJSON["user_id"].AsInt = this.userid;
        this._root.MVCManagerInc.send("C_BattleProxy", "get_data", temJSON);
    }
    /// <summary>
    /// Shared request for appoint, unseat, impeach, remove and transfer, where the type string
    /// selects the action. The stored password passes through MD5.create, and the method closes the
    /// panel itself.
    /// </summary>
    void sendCodeJunwu(string type)
    {
        SimpleJSON.JSONNode temJSON = new SimpleJSON.JSONClass();
        temJSON["code"] = "36-6";
        temJSON["data"] = new SimpleJSON.JSONClass();
        temJSON["data"]["user_id"] = this.userid.ToString();
        temJSON["data"]["type"] = type;
        temJSON["data"]["password"] = MD5.create(this.pwd);
        this._root.NetProxyInc.send_to_socket_php(temJSON, true);
        this.on_close_click();
    }
    public void initData(int _userid, int userrank, string _username, MainCore root)
    {
        this._root = root;
        arr1 = new string[] { this._root.getLanguageByCode(10203), this._root.getLanguageByCode(10204), this._root.getLanguageByCode(10206), this._root.getLanguageByCode(10205) };
        arr4 = new string[] { this._root.getLanguageByCode(10203), this._root.getLanguageByCode(10204), this._root.getLanguageByCode(10207), this._root.getLanguageByCode(10205) };
        arr2 = new string[] { this._root.getLanguageByCode(10203), this._root.getLanguageByCode(10204), this._root.getLanguageByCode(10208), this._root.getLanguageByCode(10209), this._root.getLanguageByCode(10207), this._root.getLanguageByCode(10205) };
        arr3 = new string[] { this._root.getLanguageByCode(10203), this._root.getLanguageByCode(10204), this._root.getLanguageByCode(10210), this._root.getLanguageByCode(10209), this._root.getLanguageByCode(10207), this._root.getLanguageByCode(10205) };
        arr5 = new string[] { this._root.getLanguageByCode(10203), this._root.getLanguageByCode(10204), this._root.getLanguageByCode(10205) };
        arr6 = new string[] { this._root.getLanguageByCode(10211) };
        // The viewer's own rank. Below, l is the number of buttons to show and arr is their
        // labels, chosen by this rank and the target's userrank.
        var tan = this._root.GuildInfo["teammemberinfo"]["rank"].AsInt;
        var l = 0;
        string[] arr = null;
        // Rank 0 viewer: their own entry gets one button (signal 1), and anyone else gets three
        // (arr5, signal 2).
        if (tan == 0)
        {
            l = 3;
            if (_userid == this._root.UserInfo["user_id"].AsInt)
            {
                l = 1;
                arr = arr6;
                this.signal = 1;
            }
            else
            {
                arr = arr5;
                this.signal = 2;
            }
        }
        else
        {
            // Rank 1 viewer. For example, a rank-2 target gets arr1 with four buttons and signal
            // 5, so index 2 means impeach. A rank-0 target gets arr4 (signal 3), and a rank-1
            // target gets three buttons (signal 4).
            if (tan == 1)
            {
                l = 4;
                if (_userid == this._root.UserInfo["user_id"].AsInt)
                {
                    l = 1;
                    arr = arr6;
                    this.signal = 1;
                }
                else
                {
                    if (userrank == 0)
                    {
                        arr = arr4;
                        this.signal = 3;
                    }
                    else
                    {
                        if (userrank == 1)
                        {
                            arr = arr5;
                            l = 3;
                            this.signal = 4;
                        }
                        else
                        {
                            if (userrank == 2)
                            {
                                arr = arr1;
                                this.signal = 5;
                            }
                        }
                    }
                }
            }
            else
            {
                // Rank 2 viewer: six buttons, with no own-entry check. A target of rank 0 gives
                // signal 6 and a target of rank 1 gives signal 7.
                if (tan == 2)
                {
                    l = 6;
                    if (userrank == 0)
                    {
                        arr = arr2;
                        this.signal = 6;
                    }
                    else
                    {
                        if (userrank == 1)
                        {
                            arr = arr3;
                            this.signal = 7;
                        }
                    }
                }
            }
        }
        var rows = this.Btns.Length;
        for (int i = 0; i < rows; i++)
        {
            // Only the first l buttons are activated and labelled, with arr[i] matching button i.
            // The rest are left as they were.
            if (i < l)
            {
                this.Btns[i].gameObject.SetActive(true);
                this.BtnLabels[i].text = arr[i];
            }
        }
        // The backgrounds grow by 65 per visible button. With l = 3, the heights are 231, 280 and
        // 305.
        Bg1.height = 36 + 65 * l;
        Bg2.height = 85 + 65 * l;
        Bg3.height = 110 + 65 * l;
        // The requests and the remove message read these later, so they must be set before any
        // click.
        this.userid = _userid;
        this.username = _username;
    }
}
