/*
 * A drag item that, when released, asks its sort model to renumber the item order.
 */
using UnityEngine;

public class GuildCopyFightSortDragOrDropItem : UIDragDropItem
{
	public M_GuildCopyFightSort sortModel;
	
	protected override void OnDragDropRelease(GameObject surface)
	{	
		base.OnDragDropRelease(surface);
		
		//放置后自动重排位置数据
		if(null != sortModel)
		{
			StartCoroutine(sortModel.refreshItemSortNum());
		}
	}
	
}
