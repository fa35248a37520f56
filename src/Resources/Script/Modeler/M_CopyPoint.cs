/*
 * Fills the battle settlement list. For each reward string it clones a row, lets the row parse its
 * rewards and report the experience gained, and then advances local copies of the player's level
 * and experience to show a progress bar and a level-up mark per row. The confirm button removes
 * the C_FightSettlement controller through the MVC manager.
 */
using UnityEngine;
using SimpleJSON;

public class M_FightSettlement : ModelBase
{
    public V_FightSettlement Viewer;
    public C_FightSettlement Controler;
    public M_FightSettlement()
    {
    }

    public void init()
    {
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
    }
    public void setInfo(JSONArray rewardArr, string pointname)
    {
        // Row i takes its label from tipArr[i], so rewardArr is expected to hold at most ten
        // entries.
        string[] tipArr = new string[] { _root.getLanguageByCode(10126), _root.getLanguageByCode(10127), _root.getLanguageByCode(10128), _root.getLanguageByCode(10129), _root.getLanguageByCode(10130), _root.getLanguageByCode(10131), _root.getLanguageByCode(10132), _root.getLanguageByCode(10133), _root.getLanguageByCode(10134), _root.getLanguageByCode(10135) };
        // Level and experience are copied into locals and carried from row to row; UserInfo itself
        // is not changed here.
        JSONNode userinfo = _root.UserInfo;
        int level = userinfo["level"].AsInt;
        int exp = userinfo["exp"].AsInt;
        int maxExp = userinfo["maxexp"].AsInt;

        int count = rewardArr.Count;
        int f;
        bool showmax;
        string rstr;

     
        Transform river = Viewer.Table.transform;
        for (int i = 0; i < count; i++ )
        {
            showmax = false;
            rstr = (string)rewardArr[i];

            Transform t_river = Instantiate(Viewer.FightSettlementItem) as Transform;
            t_river.parent = river;
            t_river.localPosition = Vector3.zero;
            t_river.localScale = Vector3.one;

            C_FightSettlementItem _river = new C_FightSettlementItem();
            _river.Build(t_river.gameObject, transform);
            exp += _river.Modeler.setRewardInfo(rstr);

            // Only one level-up is counted per row: maxExp is subtracted once and the next
            // threshold comes from getLevelData(2, level + 1).
            if (exp >= maxExp)
            {
                showmax = true;
                exp -= maxExp;
                level++;
                maxExp = M_PeopleInfo.getLevelData(2, level + 1);
            }

            // Bar width in pixels, capped at 188; for example exp 47 of maxExp 100 gives 0.47 *
            // 188 = 88.
            f = (int)(Mathf.Min((float)exp / (float)maxExp, 1) * 188);
            _river.Modeler.setLevelProgress(tipArr[i], level, f, showmax);
        }


    }

    public void on_ConfirmBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_FightSettlement");
    }
}
