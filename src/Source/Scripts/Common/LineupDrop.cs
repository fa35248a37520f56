/*
 * Makes a lineup hero card draggable between slots. Starting a drag remembers the card's slot and
 * lifts the card onto parentPanel. Releasing it on a UIDragObject slot moves it into that slot.
 * Releasing it on another card swaps the two cards, and releasing it anywhere else returns it to
 * the slot it came from.
 */
using UnityEngine;

class LineupDrop : UIDragDropItem
{
	Transform parentPanel;

	Transform lastParent;

	private MainCore _root = null;

	public UILabel Name;
	public UILabel StrengthLv;
	public UITexture RoleIcon;
	public UITexture RoleIconBg;


	public void SetParentPanel(Transform _mP, MainCore root)
	{
		parentPanel = _mP;
		_root = root;
	}

	public void initData (Hero hero)
	{
		// A missing hero only shows a tip and leaves the card's labels and textures unset.
		if (hero == null) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10265));
             return;
		}

		SceneConfig sceneConfig = SceneConfig.instance();
		Name.text = ColorBgUtil.getNameColorBgIndex(hero.getColor()) + hero.getName()  + "[00ff00] +" + hero.getForwardlevel();
		StrengthLv.text = "Lv." + hero.getStrengthlevel();
		RoleIcon.mainTexture = sceneConfig.LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "Lineup");
		RoleIcon.MakePixelPerfect();
		RoleIconBg.mainTexture = sceneConfig.LoadTexture("CardBackGround/" + HeroUtil.getRoleIconBgTexture(hero.getColor()), "Lineup");
		RoleIconBg.MakePixelPerfect();
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		mParent = lastParent;

		if (surface != null)
		{
			UIDragObject toDO = surface.GetComponent<UIDragObject>();
			LineupDrop toD = surface.GetComponent<LineupDrop>();
			if (toDO != null)
			{
				mParent = surface.transform;
				mTrans.parent = surface.transform;
			}
			else if (toD != null)
			{
				// Swap: this card takes the target's slot, the target moves into the original slot
				// and is recentred, and mParent is updated to the new slot.
				mTrans.parent = surface.transform.parent;
				toD.mTrans.parent = mParent;
				toD.mParent = mParent;
				surface.transform.localPosition = Vector3.zero;
				mParent = mTrans.parent;
			}

		}

		base.OnDragDropRelease(surface);
		transform.localPosition = Vector3.zero;
	}

	protected override void OnDragDropStart() 
	{
		lastParent = this.transform.parent;
		transform.parent = parentPanel;
		base.OnDragDropStart();
	}
}
