/*
 * Holds the labels, icon and drag component of one guild copy fight sort row; on Awake it fills in
 * the drag component if none is set.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyFightSortItem : MonoBehaviour {
public UILabel SortValue;
public UILabel PlayerName;
public UILabel GuildName;
public UILabel PlayerFight;
public UILabel PlayerLevel;
public UISprite PlayerIcon;
public GuildCopyFightSortDragOrDropItem DragItem;
	
void Awake()
{
    // A DragItem set in the inspector is kept, and only an unset one is taken from this object.
    if (null == DragItem){
        DragItem = gameObject.GetComponent<GuildCopyFightSortDragOrDropItem>();
    }
}
}
