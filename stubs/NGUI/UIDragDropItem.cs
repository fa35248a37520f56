// Stand-ins for NGUI's UIDragDropItem (the part a subclass extends) and UIDragObject.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans, mParent;

	void Awake() { mTrans = transform; }
	protected virtual void OnDragDropStart() { mParent = mTrans.parent; }
	protected virtual void OnDragDropRelease(GameObject surface) { mTrans.parent = mParent; }
}

public class UIDragObject : MonoBehaviour { }
