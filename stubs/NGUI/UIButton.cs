// Stand-ins for NGUI's UIButton, UIToggle, UIInput, UIPopupList, UIProgressBar, UISlider, UIPlaySound and UIWidgetContainer.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	// The project's old NGUI kept the event argument here too.
	public class EventData : global::EventData
	{
		public EventData(object sender, string name) : base(sender, name) { }
	}
}

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;
	string mNormal;
	public Color defaultColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }

	// Like NGUI, the normal sprite shows on the button's own sprite.
	public string normalSprite
	{
		get { return mNormal; }
		set { mNormal = value; UISprite s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
	}

	void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
	bool mValue;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public bool value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}

	void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public void Submit() { EventDelegate.Execute(onSubmit); }
}

public class UIPopupList : MonoBehaviour
{
	string mValue = "";
	GameObject mList;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}

	public void Clear() { items.Clear(); }
	public void AddItem(string text) { items.Add(text); }

	// A click opens the list as NGUI does: a label per item; a click on one chooses it and closes the list.
	// Its objects are placeholders: the list is not part of the scene.
	void OnClick()
	{
		if (mList != null) return;
		mList = new GameObject("Drop-down List") { placeholder = true };
		mList.transform.SetParent(transform, false);
		foreach (string item in items)
		{
			GameObject go = new GameObject("Label") { placeholder = true };
			go.transform.SetParent(mList.transform, false);
			go.AddComponent<UILabel>().text = item;
			string v = item;
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => { Destroy(mList); value = v; }));
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIPlaySound : MonoBehaviour { }
