/*
 * Model for one achievement row. setInfo compares the favor collected with the row's
 * needstarlevel. A reached row only gets its name and requirement text. An unreached row switches
 * to the inactive layout with a progress bar.
 */
using UnityEngine;
using SimpleJSON;

public class M_StarAchiItem : ModelBase
{
    public V_StarAchiItem Viewer = null;
    public C_StarAchiItem Controler = null;

    public void init()
    {
        
    }

    public void Destroy()
    {
    }

    public void setInfo(JSONNode itemInfo, int gotFavorNum){
        int needFavorNum = itemInfo["needstarlevel"].AsInt;
        // At or above the requirement, the row keeps its default active layout.
        if (gotFavorNum >= needFavorNum)
        {
            Viewer.AchiName1.text = itemInfo["name"];
            Viewer.AchiNeedFavor1.text = needFavorNum.ToString();
        }
        else
        {
            Viewer.Active.gameObject.SetActive(false);
            Viewer.Inactive.gameObject.SetActive(true);
            Viewer.GrayBg.gameObject.SetActive(true);
            Viewer.WhetherComplete.gameObject.SetActive(false);
            Viewer.AchiName2.text = itemInfo["name"];
            Viewer.FavorPercent.text = gotFavorNum.ToString() + "/" + needFavorNum.ToString();
            // Float progress: 3 collected of 10 needed gives 0.3.
            Viewer.FavorValue.value = gotFavorNum * 1.0f / needFavorNum;
            Viewer.AchiNeedFavor2.text = needFavorNum.ToString();
            Viewer.ItemPic.color = new Color(0f / 255f, 0f / 255f, 255f / 255f, 255f / 255f);
            Viewer.ItemPicBg.color = new Color(0f / 255f, 0f / 255f, 255f / 255f, 255f / 255f);
            Viewer.NeededFavor.color = Color.white;

        }
        // The requirement label is set in both branches.
        Viewer.NeededFavor.text = needFavorNum.ToString();
    }
}
