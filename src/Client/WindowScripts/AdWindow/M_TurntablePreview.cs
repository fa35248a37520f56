/*
 * Fills the turntable reward preview: init binds close, and setInfo builds one C_SignInItem per
 * wheel-list entry under the grid, then repositions the grid and resets the scroll view.
 */
using UnityEngine;
using SimpleJSON;

public class M_TurntablePreview : ModelBase
{
    public V_TurntablePreview Viewer;
    public C_TurntablePreview Controler;

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
    }

    public void on_close_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_TurntablePreview");
    }

    public void setInfo(JSONArray listData)
    {
        var count = listData.Count;
        for (int i = 0; i < count; i++)
        {
            var itemTemp = listData[i];
            // Each call adds new rows without clearing old ones; rows are named item0, item1 and
            // so on.
            var itemMc = Instantiate(Viewer.LevelRewardItem) as Transform;
            itemMc.name = "item" + i;
            itemMc.parent = Viewer.Grid.transform;
            itemMc.localPosition = Vector3.zero;
            itemMc.localScale = Vector3.one;
            var item = new C_SignInItem();
            item.Build(itemMc.gameObject, this.transform);
            item.Modeler.setInfo(itemTemp, 4);
        }
        Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();
    }
}
