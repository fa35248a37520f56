// Stand-ins for NGUI's UIPanel, UIRoot, UIScrollView, UICenterOnChild and SpringPanel (no drawing, no content bounds).
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public float alpha = 1f;
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;

	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 960;
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public OnDragNotification onDragFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void ResetPosition() { }
	public void UpdatePosition() { }

	// Moves the content, keeping the clipped region in place as NGUI does.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		panel.clipOffset -= new Vector2(relative.x, relative.y);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	GameObject mCentered;

	// No geometry here: the object centred before (or the first active child) stays centred.
	public void Recenter()
	{
		Transform pick = null;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf && (pick == null || t.gameObject == mCentered)) pick = t;
		CenterOn(pick);
	}

	public void CenterOn(Transform target)
	{
		mCentered = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(mCentered);
	}
}

public class SpringPanel : MonoBehaviour
{
	Vector3 mTarget;
	float mStrength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.mTarget = pos;
		sp.mStrength = strength;
		sp.enabled = true;
		return sp;
	}

	// Springs towards the target on the clock and lands on it.
	void Update()
	{
		Vector3 p = transform.localPosition, d = mTarget - p;
		float k = 1f - (float)System.Math.Exp(-mStrength * Time.deltaTime);
		if ((d * (1f - k)).magnitude < 0.5f) { transform.localPosition = mTarget; enabled = false; }
		else transform.localPosition = p + d * k;
	}
}
