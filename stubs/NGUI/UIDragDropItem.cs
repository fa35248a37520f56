// Stand-ins for NGUI's UIDragDropItem (the part a subclass extends) and UIDragObject.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans, mParent;

	void Awake() { mTrans = transform; }
	protected virtual void OnDragDropStart() { mParent = mTrans.parent; }

	// Back under its parent; dropped on a sibling, it takes that one's place, and the parent's grid lays them out again.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTrans.parent = mParent;
		if (mParent == null) return;
		int place = surface == null ? -1 : mParent.children.IndexOf(surface.transform);
		if (place >= 0) { mParent.children.Remove(mTrans); mParent.children.Insert(place, mTrans); }
		foreach (UIGrid grid in mParent.GetComponents<UIGrid>()) grid.repositionNow = true;
	}
}

/// <summary>
/// Empty, unlike NGUI's, which drags its target.
/// </summary>
public class UIDragObject : MonoBehaviour { }
