/*
 * Runs the window for choosing one reward from a multi-reward item. setInfo reads the item's
 * config through the first bag entry. It splits rewarddata on commas and creates one selectable
 * icon per option, each with a ChooseBag and this model handed to its icon model. The selection
 * list starts empty and is changed only through addChBagSelectState and removeChBagSelectState.
 * unActiveOtherBtn clears every selected option. The reward button sends a 13-8 request through
 * M_Bag for each selected option and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;


public class M_ChooseInReward : ModelBase {


    public C_ChooseInReward Controler;
    public V_ChooseInReward Viewer;

    public List<ChooseBag> m_ChooseBagList;

    public void init() {
        // Binds the close and get-reward buttons. Viewer must be set before this runs.
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.GetTheRewardBtn.onClick.Add(new EventDelegate(this, "on_GetTheRewardBtn_click", new EventData(this, null)));

    }

    public void Destroy() {
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    public void setInfo(List<Goods> goods)
    {
        SimpleJSON.JSONNode _jdata = _root.BagDataInc.getItemInfoById(goods[0].getItemId().ToString());

        // One icon is made per comma-separated entry. For example, "a,b,c" gives options with
        // index 0, 1 and 2.
        string[] rewards = _jdata["rewarddata"].Value.Split(',');

        // This list does not hold every option. It holds only those passed to addChBagSelectState.
        m_ChooseBagList = new List<ChooseBag>();

        for (int i = 0; i < rewards.Length; i++)
        {
            Transform _clone = Instantiate(Viewer.CommonIconSelect) as Transform;
            _clone.parent = Viewer.Grid.transform;
            _clone.localPosition = Vector3.zero;
            _clone.localScale = Vector3.one;
            C_CommonIconSelect _script = new C_CommonIconSelect();
            _script.Build(_clone.gameObject, this.transform);
            ChooseBag m_chb = new ChooseBag();
            m_chb.setIndex(i);
            m_chb.setReward(rewards[i]);
            // Stores the bag entry's id, not its item id. It is later sent as user_item_id.
            m_chb.setItemId(goods[0].getId().ToString());

            _script.Modeler.setRewardInfo(m_chb, this);

            
        }

        Viewer.Grid.Reposition();

        Viewer.ScrollView.ResetPosition();
    }


    public void addChBagSelectState(ChooseBag chBag)
    {
        m_ChooseBagList.Add(chBag);
    }

    public void removeChBagSelectState(ChooseBag chBag)
    {
        m_ChooseBagList.Remove(chBag);
    }

    /// <summary>
    /// Every listed option that is selected shows its unselected button, hides its selected button
    /// and drops its flag. Both buttons must have been set on the ChooseBag.
    /// </summary>
    public void unActiveOtherBtn()
    {
        foreach (ChooseBag chBag in m_ChooseBagList)
        {
            if (chBag.IsSelected())
            {
                chBag.getEnActivedBtn().gameObject.SetActive(false);
                chBag.getUnActivedBtn().gameObject.SetActive(true);
                chBag.setIsSelected(false);
            }
        }
    }


    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void on_CloseBtn_click()
    {
        // Removes the controller that M_Bag.onGoodsUse registered under this name.
        _root.MVCManagerInc.del_control("C_ChooseInReward");
    }

    /// <summary>
    /// 获取奖励按钮
    /// </summary>
    public void on_GetTheRewardBtn_click()
    {

        // Each selected option sends a use request with its index and a count of 1, then the
        // window is closed. If nothing is selected, the click does nothing.
        foreach (ChooseBag chBag in m_ChooseBagList)
        {
            if (chBag.IsSelected())
            {
                (_root.MVCManagerInc.get_model("C_Bag") as M_Bag).UseGoodsConfirm(chBag.getItemId(), chBag.getIndex().ToString(), 1);
                _root.MVCManagerInc.del_control("C_ChooseInReward");
            }
        }
    }

}
