/*
 * One signup slot on the PK signup panel. `init` stores the slot's id, index, player level and
 * copper, then picks the slot's look from the id and prices it at level times 1000. A click asks
 * `M_PKSignup` for state and cooldown and shows a tip in blocking cases. Otherwise it opens a
 * confirmation panel whose confirm checks copper and then requests signup.
 */
using System;
using UnityEngine;

using SimpleJSON;


public class SignupItem : MonoBehaviour 
{
	public MVCEventTrigger SignupBtn;
	public UISprite Pic;
	public Transform TipPanel;

	/// <summary>
	/// Non-zero once the click handler is registered, so repeated `init` calls do not stack
	/// handlers.
	/// </summary>
	private int mark;
	private int index;
	private int indexType;
	private int costMoney;
	private int indexPlayerLevel;
	private int copper;
	
	private TipPanel tipS;
	private Transform tips;

	private int id;
	/// <summary>
	/// Read when the component is created, so the scene config must exist by then.
	/// </summary>
	private MainCore _root = SceneConfig.instance()._root;
	public UILabel text;

	private int clickType;

	public void init(int _id,int _index,int _playerLevel, int _copper)
	{
		id = _id;
		index = _index;
		copper = _copper;
		indexPlayerLevel = _playerLevel;

		if(mark++ == 0)
		SignupBtn.onClick.Add(new EventDelegate(this,"onclick", new EventData(this, null)));

		// Id 0 gets the short "di" look with its text shown; id -1 gets the tall challenge sprite
		// with text hidden. Other ids show the short look with text 10415.
		if(id == 0)
		{
			Pic.spriteName = "di";
			Pic.height = 50;
			text.active = true;
			indexType = 1;
			// Only id 0 sets this, and nothing resets it, so a row later re-initialised with
			// another id keeps 1.
			clickType = 1;
		}
		else if(id == - 1)
		{
			Pic.spriteName = "challenge_normal";
			Pic.height = 106;
			text.active = false;
			indexType = 2;
		}
		else
		{
			Pic.spriteName = "di";
			Pic.height = 50;
			text.active = true;
			text.text = _root.getLanguageByCode(10415);
			indexType = 2;
		}

		// For example, player level 12 gives a cost of 12000 copper.
		costMoney = indexPlayerLevel * 1000;
	}

	public void onclick(EventData e)
	{
		bool state = GameObject.Find ("PKSignup").GetComponent<M_PKSignup> ().getSelfState ();
		int downTime = GameObject.Find ("PKSignup").GetComponent<M_PKSignup> ().getCoolDownTime ();


		// The index is recorded even when the checks below reject the click.
		GameObject.Find("PKSignup").GetComponent<M_PKSignup>().setClickIndex(index);

		// Cooldown blocks the click only when the player's state is false; in the true state the
		// state tips below are shown instead.
		if(downTime > 0 && state == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10424));
			return;
		}

		if(state)
		{
			if(id == 0)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10425));
			}
			else
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10426));
			}
		}
		else
		{
			// The confirmation panel is a new instance under the NGUI root, reset to unit scale at
			// the origin.
			tips = GameObject.Instantiate(this.TipPanel) as Transform;
			tips.parent = SceneConfig.instance().NGUIRoot;
			tips.localScale = new Vector3(1,1,1);
			tips.localPosition = new Vector3(0,0,0);

			tipS = tips.GetComponent<TipPanel>();
			
			tipS.confirm = on_Confirm_Click;
			
			if(id == 0)
			{
				tipS.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10420) + costMoney.ToString() + _root.getLanguageByCode(10421));
			}
			else
			{
				tipS.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(10422) + costMoney.ToString() + _root.getLanguageByCode(10423));
			}
		}
	}

	private void on_Confirm_Click()
	{
		// Uses the copper given at `init`. For example, 11000 copper against a 12000 cost shows
		// tip 1011 and returns early, leaving the confirmation panel open.
		if(copper < costMoney)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1011));
			return;
		}
		GameObject.Find("PKSignup").GetComponent<M_PKSignup>().RequestSignup(index,indexType);
		// After the request, a row set up with id 0 switches to the short sprite with text 10415.
		if(clickType == 1)
		{
			Pic.spriteName = "di";
			Pic.height = 50;
			text.active = true;
			text.text = _root.getLanguageByCode(10415);
		}

		destroyTippanel ();

	}

	/// <summary>
	/// Destroys the confirmation panel if one was created; the `tips` field itself keeps its old
	/// reference.
	/// </summary>
	public void destroyTippanel()
	{
		if(tips != null)
		{
			UnityEngine.Object.Destroy(tips.gameObject);
		}
	}
}
