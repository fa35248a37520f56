/*
 * Model for one food item on the famous general screen. setGoodsInfo records the hero and item
 * ids, loads the item's config and fills the view through setUIInfo. A click runs DZJ, which plays
 * the fly-to-hero effect, waits, then sends the use request and posts checkNextNode. init must run
 * after Viewer is assigned.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_FavorGoods : ModelBase {
    public V_FavorGoods Viewer = null;
    public C_FavorGoods Controler = null;

    /// <summary>
    /// Config row for the item, set by setGoodsInfo or setUIInfo.
    /// </summary>
    JSONNode iconInfo = null;
    int iconType = -1;

    int heroId = 0;
    int goodsId = 0;
    /// <summary>
    /// Server-side instance id of the item, sent as user_item_id; goodsId is the config id.
    /// </summary>
    int serverGoodsId = 0;
    int foodStar = 0;
    int foodColor = 0;

    public void init() {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
    }

    public void Destroy() {
    }

    /// <summary>
    /// The short first wait lets the icon settle before its screen position is read. The fly effect
    /// plays only when passLockState is true, but the request after the two-second wait is sent
    /// either way.
    /// </summary>
    IEnumerator DZJ() {
        yield return new WaitForSeconds(0.2f);
        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        Vector3 start = camera.WorldToScreenPoint(Viewer.Icon.transform.position);

        if (GameObject.Find("FamousGeneral").GetComponent<M_FamousGeneral>().passLockState()) {
            GameObject.Find("FamousGeneral").GetComponent<M_FamousGeneral>().foodClickMove(start, Viewer.Icon.spriteName, foodColor);
        }
        yield return new WaitForSeconds(2f);

        RequestFavorGoodsUse(); //通知服务器
    }

    public void RequestFavorGoodsUse() {
        JSONNode _data = new JSONClass();
        // The request carries the hero as user_star_id and the item instance as user_item_id.
        _data["code"] = "19-2"; //使用食物
        _data["data"] = new JSONClass();
        _data["data"]["user_star_id"].AsInt = heroId;
        _data["data"]["user_item_id"].AsInt = serverGoodsId;
        
        _root.NetProxyInc.send_to_socket_php(_data, true);

        // checkNextNode is posted right after the request has been handed to the socket proxy.
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    public void on_click(EventData e) {
        StartCoroutine(DZJ());
    }

    /// <summary>
    /// The label that shows "+" is filled from the name argument. setGoodsInfo passes the item's
    /// sellexp there, so 30 shows as "+30".
    /// </summary>
    public void setUIInfo(int type, string icon, string iconbg, int stars, string name, string count, JSONNode mInfo = null) {
        iconType = type;
        Viewer.Icon.spriteName = icon;
        Viewer.IconBg.spriteName = iconbg;
        Viewer.PlusNum.text = "+" + name;
        Viewer.Nums.text = count;

        iconInfo = mInfo;
    }

    public void setGoodsInfo(Goods goods, int generalId) {
            heroId = generalId;
            goodsId = goods.getItemId();
            serverGoodsId = goods.getId();

            iconInfo = _root.BagDataInc.getItemInfoById(goodsId.ToString()); //获取配置表里的具体信息
            // If no config row is found, the ids are still stored but the view is left unchanged.
            if (iconInfo != null) {
                foodStar = goods.getStars();
                foodColor = goods.getColor();
                string colorStr = ColorBgUtil.getBgColor1ByIndex(goods.getColor());
                setUIInfo(3, iconInfo["icon1"], colorStr, foodStar, iconInfo["sellexp"].AsInt.ToString(), goods.getCount().ToString(), iconInfo);
            }
    }
}
