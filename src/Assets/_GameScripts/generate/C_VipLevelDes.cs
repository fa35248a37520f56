/*
 * Shows VIP level details. M_VIP reads every sg_vip row into VipDatas and opens on the player's
 * level. The left and right buttons page between levels 0 and 14, and each page redraws the intro
 * text, level digits, gold progress and gift icons. Gifts come from the sg_item row named in the
 * level's G field, and existing icon cells are reused before new ones are created. C_VipLevelDes
 * and M_VipLevelDes form a smaller cell that shows one level's intro and number with the same
 * two-sprite digit scheme.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class C_VipLevelDes : ControlBase {
    public V_VipLevelDes Viewer;
    public M_VipLevelDes Modeler;

    /// <summary>
    /// Adopts a view object that already exists, parents the model under _parent, and then runs
    /// init, which is empty.
    /// </summary>
    public  void Build(GameObject _viewer,Transform _parent) {
        name = "VipLevelDes";
        GameObject model = BuildModel(typeof(M_VipLevelDes));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent (typeof(M_VipLevelDes)) as M_VipLevelDes;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent (typeof(V_VipLevelDes)) as V_VipLevelDes;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}

public class M_VIP : ModelBase {
    public V_VIP Viewer;
    public C_VIP Controler;

    /// <summary>
    /// The golds value of the row just after the player's current level.
    /// </summary>
    private int LevelVipMax;
    /// <summary>
    /// Rows in id order. setContentAndGift indexes this array by VIP level, so row position is what
    /// maps a level to its row.
    /// </summary>
    private JSONArray VipDatas;
    private int nowVip;
    /// <summary>
    /// Icon cells shown in Grid. They are reused across pages and trimmed when a page has fewer
    /// gifts.
    /// </summary>
    private List<C_CommonIcon> giftList;



    public M_VIP() {

    }
    public void init() {
        // The list must exist before GetVipDes, because setGift reads its count.
        giftList = new List<C_CommonIcon>();

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
        Viewer.LeftBtn.onClick.Add(new EventDelegate(this,"on_left_click",new EventData(this,null)));
        Viewer.RightBtn.onClick.Add(new EventDelegate(this,"on_right_click",new EventData(this,null)));
        GetVipDes();
    }

    public void Destroy() {
        giftList.Clear ();
        giftList = null;
    }

    public void on_close_click(EventData e) {
        _root.MVCManagerInc.del_control("C_VIP");
    }

    private void on_left_click(EventData e) {
        // Paging is kept within levels 0 to 14, the same bounds used for tinting the arrows.
        if(nowVip == 0){
            return;
        }
        nowVip -= 1;
        setContentAndGift (nowVip);
    }

    private void on_right_click(EventData e) {
        if(nowVip == 14){
            return;
        }
        nowVip += 1;
        setContentAndGift (nowVip);
    }

    public void GetVipDes() {
        JSONNode userInfo = _root.UserInfo;
        nowVip = userInfo ["vip"].AsInt;
        float currentVipExp = userInfo ["golds"].AsFloat;

        string Operation = "SELECT * FROM sg_vip ORDER BY id asc";
        SQLiteQuery Query = null;
        Query = new SQLiteQuery (_root.ConnDBInc.DB, Operation);

        VipDatas = new JSONArray();
        int indx = 0;
        JSONNode oneData;
        while (Query.Step()) {
            oneData = Query.GetOneData();
            VipDatas [indx] = oneData;
            // For a player at level 3, the row at index 4 supplies LevelVipMax.
            if (nowVip+1 == indx) {
                LevelVipMax = oneData["golds"].AsInt;
            }
            indx++;
        }
        Query.Release ();

        // This first draws the page, then sets the big level sprite, then writes the progress
        // again for the player's own level.
        setContentAndGift (nowVip);
        Viewer.VipLevel.spriteName = StringUtil.getVipBigSpriteNameByVipLevel (nowVip);

        setChangeVipStatus (currentVipExp, nowVip);
    }

    /// <summary>
    /// Shows the VIP experience progress towards the specified vip level.
    /// </summary>
    /// <param name="currentVipExp">Current vip exp.</param>
    /// <param name="vip">Vip.</param>
    private void setChangeVipStatus(float currentVipExp, int vip) {
        // The threshold is read through getData, not from VipDatas.
        JSONNode vipInfo = _root.getData ("sg_vip", vip.ToString());
        int exp = vipInfo["golds"].AsInt;

        Viewer.PercentNum.text = currentVipExp + "/" + exp;
        // For example, 500 golds against a threshold of 1000 fills the bar to 0.5.
        Viewer.PercentGraphic.value = currentVipExp/exp;
    }

    private void setContentAndGift(int vip) {
        // The player's current golds are always shown against the threshold of the level being
        // viewed.
        setChangeVipStatus(_root.UserInfo["golds"].AsFloat, vip);
        Viewer.Content.text = (string)VipDatas[vip]["intro"];
        // Levels from 10 up use two sprites: digit 1, then vip - 10. Level 12 shows "1" and "2".
        if(vip < 10){
            Viewer.VipLevelTitle.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(vip);
            Viewer.VipLevelTitle1.gameObject.SetActive(false);
        } else {
            Viewer.VipLevelTitle.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(1);
            Viewer.VipLevelTitle1.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(vip-10);
            Viewer.VipLevelTitle1.gameObject.SetActive(true);
        }
        Viewer.VipLevelLabel.text = vip+string.Empty;

        Viewer.ContentScrollView.ResetPosition();

        // The left arrow is tinted blue at level 0, the right arrow at level 14, and both are
        // white for levels in between.
        if(vip == 0){
            Viewer.LeftSprite.color = Color.blue;
        } else if(vip == 14){
            Viewer.RightSprite.color = Color.blue;
        } else {
            Viewer.LeftSprite.color = Color.white;
            Viewer.RightSprite.color = Color.white;
        }
        setGift(VipDatas [vip]["G"].Value);
    }

    private void setGift(string gift) {
        // Only the part before the first '|' is used as the sg_item id. "2001|x" gives "2001".
        string id = gift.Split("|"[0])[0];
        long itemId;
        // The id must parse as a number before it is concatenated into SQL. Otherwise no gifts are
        // redrawn.
        if (!long.TryParse(id, out itemId)) {
            return;
        }

        string Operation = "SELECT rewarddata FROM sg_item WHERE id = "+itemId;
        SQLiteQuery Query = new SQLiteQuery (_root.ConnDBInc.DB, Operation);
        while (Query.Step()) {
            string rewardData = Query.GetString("rewarddata");
            string[] gifts = rewardData.Split(","[0]);

            int count = gifts.Length;
            int gridCount = giftList.Count;
            int indx;
            string giftStr;
            Transform giftObj;
            Transform gridTransform = Viewer.Grid.transform;
            for (indx = 0; indx<count; indx++) {
                giftStr = gifts[indx];
                C_CommonIcon giftIcon;
                // Existing cells are refilled first, and new cells are instantiated only past the
                // end of the list.
                if (indx<gridCount) {
                    giftIcon = giftList[indx];
                } else {
                    giftObj = Instantiate(Viewer.GiftItem) as Transform;
                    giftObj.parent = gridTransform;
                    giftObj.localPosition = Vector3.zero;
                    // New gift cells are placed at the grid origin at 0.8 scale. The grid's
                    // Reposition then lays them out.
                    giftObj.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    giftIcon = new C_CommonIcon();
                    giftIcon.Build(giftObj.gameObject, this.transform);
                    giftList.Add(giftIcon);
                }

                giftIcon.Modeler.setRewardInfo(giftStr);
            }

            // Surplus cells are removed at index count each time. With 5 cells and 3 gifts, two
            // passes remove the cells at index 3, leaving 3 cells.
            for (; indx< gridCount; indx++) {
                giftList[count].Destroy();
                giftList.RemoveAt(count);
            }
            // The grid is relaid after cells are added or removed.
            Viewer.Grid.Reposition();


        }
        Query.Release ();
    }
}

public class M_VipLevelDes : ModelBase {
    public V_VipLevelDes Viewer;
    public C_VipLevelDes Controler;

    public M_VipLevelDes() {
    }
    public void init() {
    }

    public void Destroy() {

    }

    /// <summary>
    /// i is the VIP level. It is split into sprites the same way as in M_VIP, so level 11 shows "1"
    /// and "1".
    /// </summary>
    public void setInfo(JSONNode info, int i) {
        Viewer.LevelDes.text = (string) info ["intro"];
        if (i < 10) {
            Viewer.VipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(i);
            Viewer.VipLevel1.gameObject.SetActive (false);
        } else {
            Viewer.VipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(1);
            Viewer.VipLevel1.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(i - 10);
            Viewer.VipLevel1.gameObject.SetActive (true);
        }
    }
}
