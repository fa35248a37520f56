/*
 * Drives a login screen's server-area picker from a JSON payload. msg_area_data stores its
 * "content" node, and set_up_view picks a default area: the last-login entry matched by id, or
 * else the first area. It then fills that area's role slots and rebuilds the list of area items.
 * Button handlers registered in init read the stored data to send login, register or last-login
 * messages through _root. init must run before data arrives, because it creates the item list that
 * setServerList reuses. After clean_data, the area and game buttons only change state, and only
 * when the SDKLoginGame config flag is set.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_Login : ModelBase {
    public V_Login Viewer;
    public C_Login Controler;
    JSONNode AreaData;
    /// <summary>
    /// Set only when the payload has no "lastlogin" entry; it then holds the first area, and
    /// on_LastLoginBt_click checks its "hasrole" flag instead of sending the lastlogin node.
    /// </summary>
    JSONNode lastLoginData;
    int selectAreaIndex;
    List<LoginAreaItem> LoginAreaItemList;

    public M_Login() {
        
    }

    public void init() {
        LoginAreaItemList = new List<LoginAreaItem>();

        Viewer.AreaListBtn.onClick.Add(new EventDelegate(this, "on_AreaBt_click", new EventData(this, "AreaBt")));
        Viewer.GameBtn.onClick.Add(new EventDelegate(this, "on_LastLoginBt_click", new EventData(this, "LastLoginBt")));
        Viewer.AreaListCloseBtn.onClick.Add(new EventDelegate(this, "on_AreaCloseBt_click", new EventData(this, "AreaCloseBt")));

        for (int i = 0,_count = Viewer.AreaListLastBtn.Length; i < _count; i++) {
            // Each slot button carries its index i in EventData, which on_AreaListLastBtn_click
            // casts back to int to choose between a role and registration.
            Viewer.AreaListLastBtn[i].onClick.Add(new EventDelegate(this, "on_AreaListLastBtn_click", new EventData(this, null, i)));
        }
    }

    public void msg_area_data(JSONNode _Data) {
        AreaData = _Data["content"];
        set_up_view();
    }

    public void clean_data() {
        AreaData = null;
        lastLoginData = null;
        Viewer.LastLogin.text = string.Empty;
        Viewer.LastLoginTag.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps the status strings "new", "hot" and "full" to sprites and hides the tag for any other
    /// value.
    /// </summary>
    void setTag(UISprite tag, string state)
    {
        tag.gameObject.SetActive(true);
        if (state == "new")
        {
            tag.spriteName = "n1";
        }
        else if (state == "hot")
        {
            tag.spriteName = "n2";
        }
        else if (state == "full")
        {
            tag.spriteName = "n3";
        }
        else
        {
            tag.gameObject.SetActive(false);
        }

    }


    void set_up_view() {
        // Hides the area list by moving it far off-screen rather than deactivating it;
        // on_AreaBt_click brings it back to the origin.
        Viewer.AreaListObj.transform.localPosition = new Vector3(10000, 0, 0);
        if (!_root.json_is_null(AreaData["lastlogin"])) {
            Viewer.LastLogin.text = (string)AreaData["lastlogin"]["name"];
            setTag(Viewer.LastLoginTag, (string)AreaData["lastlogin"]["status"]);

            JSONArray _JsonArray = AreaData["arealist"] as JSONArray;
            for (int i = 0,_count = _JsonArray.Count; i < _count; i++) {
                // If no area id matches the lastlogin id, setLastLogin is not called and
                // selectAreaIndex keeps its previous value.
                if (AreaData["lastlogin"]["id"].Value == _JsonArray[i]["id"].Value) {
                    setLastLogin(i);
                    break;
                }
            }
        }
        else {
            // The first area becomes the default, so arealist is read at index 0 here.
            lastLoginData = AreaData["arealist"][0];
            Viewer.LastLogin.text = (string)lastLoginData["name"];
            setTag(Viewer.LastLoginTag, (string)lastLoginData["status"]);
            setLastLogin(0);
        }

        setServerList();
    }

    void setServerList() {
        LoginAreaItem _LoginAreaItem;
        Transform _ItemTransform;
        Transform mParent = Viewer.Grid.transform;

        int _length = AreaData["arealist"].Count;
        int _count = LoginAreaItemList.Count;
        // Existing items are reused by index and only the shortfall is instantiated; with 3 cached
        // items and 5 areas, 3 are reused and 2 created.
        for (int i = 0; i < _length; i++) {
            if (i < _count) {
                _LoginAreaItem = LoginAreaItemList[i];
            }
            else {
                _ItemTransform = Object.Instantiate(Viewer.AreaItem) as Transform;
                _ItemTransform.parent = mParent;
                _ItemTransform.localPosition = Vector3.zero;
                _ItemTransform.localScale = Vector3.one;

                _LoginAreaItem = _ItemTransform.GetComponent("LoginAreaItem") as LoginAreaItem;
                LoginAreaItemList.Add(_LoginAreaItem);
            }

            _LoginAreaItem.setInfo(AreaData["arealist"][i], i);
        }

        // Trims surplus items by always removing at index _length; with 5 cached items and 3
        // areas, index 3 is destroyed twice, leaving 3.
        for (; _length < _count; _count--) {
            Destroy(LoginAreaItemList[_length].gameObject);
            LoginAreaItemList.RemoveAt(_length);
        }

        Viewer.Grid.Reposition();
    }

    public void setLastLogin(int _index) {
        selectAreaIndex = _index;
        Viewer.AreaListLastLogin.text = "Currently choose:" + (string)AreaData["arealist"][selectAreaIndex]["name"];

        JSONArray _userList = AreaData["arealist"][selectAreaIndex]["userlist"] as JSONArray;
        int _length = _userList.Count;
        // When the area has no roles, the create effect is placed over the first slot button.
        if (_length == 0)
        {
            Viewer.CreateEffect.localPosition = Viewer.AreaListLastBtn[0].transform.localPosition;
            Viewer.CreateEffect.gameObject.SetActive(true);
        }
        else
        {
            Viewer.CreateEffect.gameObject.SetActive(false);
        }
        int i = 0;
        for (; i < _length; i++) {
            Viewer.AreaListLastRoleIcon[i].spriteName = HeroUtil.getUserIconSpriteName(_userList[i]["gender"].AsInt);
            Viewer.AreaListLastRoleName[i].text = _userList[i]["nickname"].Value;
            Viewer.AreaListLastRoleIcon[i].gameObject.SetActive(true);
            Viewer.AreaListLastRoleName[i].gameObject.SetActive(true);
            Viewer.AreaListLastCreateObj[i].SetActive(false);
        }
        // The view has two role slots; unfilled slots show their create object instead of the role
        // icon and name.
        for (; i < 2; i++) {
            Viewer.AreaListLastRoleIcon[i].gameObject.SetActive(false);
            Viewer.AreaListLastRoleName[i].gameObject.SetActive(false);
            Viewer.AreaListLastCreateObj[i].SetActive(true);
        }
    }

    public void on_AreaListLastBtn_click(EventData e) {
        int _index = (int)e.Data;
        JSONArray _userList = AreaData["arealist"][selectAreaIndex]["userlist"] as JSONArray;
        int _length = _userList.Count;
        // An index below the user count logs in with that role; any other slot sends "register"
        // with the whole area node, so with one user, index 1 registers.
        if (_index < _length) {
            _root.send("login_select_area", _userList[_index]);
        }
        else {
            _root.send("register", AreaData["arealist"][selectAreaIndex]);
        }
    }

    public void on_AreaBt_click(EventData _Data) {
        if (AreaData == null) {
            if (_root.Config["SDKLoginGame"].AsBool)
            {
                _root.log("Server data is empty!");
                _root.SM.change(typeof(StateMainServerStep1));
            }
        }
        else {
            Viewer.AreaListObj.transform.localPosition = Vector3.zero;
            Viewer.ScrollView.ResetPosition();
        }
    }

    public void on_LastLoginBt_click(EventData _Data) {
        if (AreaData == null) {
            if (_root.Config["SDKLoginGame"].AsBool)
            {
                _root.log("Server data is empty!");
                _root.SM.change(typeof(StateMainServerStep1));
            }
        }
        else {
            // When no default area was stored, the lastlogin node from the payload is sent as is.
            if (lastLoginData == null) {
                _root.send("login_last", AreaData["lastlogin"]);
            }
            else {
                if (lastLoginData["hasrole"].AsBool) {
                    _root.send("login_select_area", lastLoginData);
                }
                else {
                    // Without a role on the default area, this opens the area list so the player
                    // can pick an area or register.
                    on_AreaBt_click(null);
                }
            }
        }
    }

    void on_AreaCloseBt_click(EventData _Data) {
        Viewer.AreaListObj.transform.localPosition = new Vector3(10000, 0, 0);
    }

}
