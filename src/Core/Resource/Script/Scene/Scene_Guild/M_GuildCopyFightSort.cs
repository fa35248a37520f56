/*
 * Lets a captain reorder the guild dungeon fight lineup. initData reuses or clones one row per
 * entry, stacks the rows 160 units apart and, some frames later, writes each row's order number
 * from its position. On return or confirm, the shown order numbers are read back into an array of
 * row object names, which is sent through the C_GuildCopyPoint_Captain model before the panel
 * closes. init must run before initData because it creates the row list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_GuildCopyFightSort : ModelBase {

    public V_GuildCopyFightSort Viewer;
    public C_GuildCopyFightSort Controler;

    private List<C_GuildCopyFightSortItem> itemList;
	
	/// <summary>
	/// Holds the entry count from the last initData; on_return_click sends this many entries.
	/// </summary>
	private int teamNum=1;

    // Use this for initialization

    public void init() {
        itemList = new List<C_GuildCopyFightSortItem>();
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
    
    }

    public void initData(SimpleJSON.JSONArray sortData)
    {
        teamNum = sortData.Count;
        int maxsize = itemList.Count;
        C_GuildCopyFightSortItem item;
        Transform trans;
        Transform parent = Viewer.Grid.transform;
        for (int i = 0; i < teamNum; i++)
        {
            // Rows that already exist are reused and shown again; only extra rows are cloned and
            // given this model for drag sorting.
            if (i < maxsize)
            {
                item = itemList[i];
                item.Viewer.gameObject.SetActive(true);
            }
            else
            {
                trans = Instantiate(Viewer.item) as Transform;
                trans.parent = parent;
                trans.localScale = Vector3.one;
                trans.gameObject.name = i.ToString();
                item = new C_GuildCopyFightSortItem();
                item.Build(trans.gameObject, transform);
                item.Viewer.DragItem.sortModel = this;
                itemList.Add(item);
            }
            item.Modeler.initData(sortData[i]);
            // Row 2 goes to y = -320.
            item.Viewer.transform.localPosition = new Vector3(0, i * -160, 0);
        }
        Viewer.Grid.repositionNow = true;
		StartCoroutine(refreshItemSortNum());
    }


    private void on_return_click()
    {
        // With one row or none, no order is sent, but the panel still closes.
        if (1 < Viewer.Grid.transform.childCount)
        {
            SimpleJSON.JSONArray sortArray = new SimpleJSON.JSONArray();
            Dictionary<int, string>  sortDic= new Dictionary<int, string>();
            foreach (Transform t in Viewer.Grid.transform)
            {
                // Order labels are 1-based, so label "1" fills slot 0. Two rows with the same
                // label would make Add throw.
                int sortV = int.Parse(t.GetComponent<V_GuildCopyFightSortItem>().SortValue.text) - 1;
                sortDic.Add(sortV,t.gameObject.name);
            }
            // Every slot from 0 to teamNum - 1 needs a row with that label, or the lookup throws.
            for (int i = 0; i < teamNum; i++)
            {
                sortArray[i] = sortDic[i];
                
            }
            M_GuildCopyPoint script = (M_GuildCopyPoint)_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain");
            script.sendCodeChandeFightSort(sortArray);
        }
        _root.MVCManagerInc.del_control("C_GuildCopyFightSort"); 
    }

	
	public System.Collections.IEnumerator refreshItemSortNum()
	{
		//为了保证gird排序之后，里面的item都在正确的位置才进行reset，因为NGUI排序的时候不是瞬间将position设置成对应的，是需要等到下一帧才完成                        
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		
		if (1 < Viewer.Grid.transform.childCount)
		{
			foreach (Transform child in Viewer.Grid.transform)
			{
				UILabel orderLabel = child.GetComponent<V_GuildCopyFightSortItem>().SortValue;
				Vector3 tmp = child.localPosition;
				// Turns a position back into a 1-based order: y = -320 gives 320 / 160 + 1 = 3.
				int posNum = System.Convert.ToInt32(System.Math.Abs(tmp.y / 160) + 1);
				orderLabel.text = posNum.ToString();
			}
		}
	} 
    public void Destroy()
    {
    }

}
