/*
 * Model for the general achievement panel. Calling passFavorNum stores the favor count and fills
 * the grid with one cloned row per sg_star_achievement record, in id order. Each row gets its own
 * C_StarAchiItem, and that row decides from the favor count whether its achievement is reached.
 */
using UnityEngine;
using SimpleJSON;

public class M_GeneralAchi : ModelBase
{
    public V_GeneralAchi Viewer = null;
    public C_GeneralAchi Controler = null;
    private int favorNum;

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
    }

    public void Destroy()
    {
    }

    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_GeneralAchi");
    }

    public void achiItemInit(){
        //初始化英雄星级总收集物品
        int count = 0;
        Transform parTF = Viewer.ItemGrid.transform;
        string sql2 = "SELECT * FROM sg_star_achievement ORDER BY id";
        SQLiteQuery query2 = new SQLiteQuery(_root.ConnDBInc.DB, sql2);
        while(query2.Step()){
            JSONNode _itemInfo = query2.GetOneData();
            Transform goodT = Instantiate(Viewer.AchiItem) as Transform;
            goodT.name = "item" + count;
            goodT.parent = parTF;
            // Rows are stacked 157.29 units apart by index before the grid repositions them.
            goodT.localPosition = new Vector3(0, 157.29f * (count), 0);
            goodT.localScale = Vector3.one;
            
            C_StarAchiItem achiControl = new C_StarAchiItem();
            achiControl.Build(goodT.gameObject, this.transform);
            achiControl.Modeler.setInfo(_itemInfo, favorNum);
            count++;
            Viewer.ItemGrid.Reposition();

        }
        query2.Release();

        Viewer.ItemGrid.Reposition();

    }

    /// <summary>
    /// Each call builds a new full set of rows and keeps any that already exist.
    /// </summary>
    public void passFavorNum(int num)
    {
        favorNum = num;
        achiItemInit();
    }

}
