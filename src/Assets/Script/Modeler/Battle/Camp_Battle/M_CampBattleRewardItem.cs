/*
 * Fills one reward row. setInfo writes the rank block into language text 10084 by replacing its
 * $X$ marker, then setRewardItem builds a C_CommonIcon controller for each comma-separated entry
 * of rewarddata and repositions the grid once at the end.
 */
using UnityEngine;
using SimpleJSON;

public class M_CampBattleRewardItem : ModelBase {
    public V_CampBattleRewardItem Viewer;
    public C_CampBattleRewardItem Controler;

    public void setInfo(JSONNode jsonInfo)
    {
        string rankBlock = (string)jsonInfo["rankblock"];
        Viewer.Ranking.text = _root.getLanguageByCode(10084).Replace("$X$", rankBlock);

        string rewardData = (string)jsonInfo["rewarddata"];
        setRewardItem(rewardData);
    }

    public void setRewardItem(string rewardData)
    {
        // An empty rewarddata still yields one icon, because splitting an empty string returns one
        // empty element.
        foreach (string iconData in rewardData.Split(','))
        {
            Transform ContentItem = Instantiate(Viewer.IconItem) as Transform;
            ContentItem.parent = Viewer.Grid.transform;
            ContentItem.localPosition = Vector3.zero;
            ContentItem.localScale = Vector3.one;

            C_CommonIcon item = new C_CommonIcon();
            item.Build(ContentItem.gameObject, this.transform);

            item.Modeler.setRewardInfo(iconData);
        }
        Viewer.Grid.Reposition();
    }
}
