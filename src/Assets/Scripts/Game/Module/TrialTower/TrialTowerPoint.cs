/*
 * Shows one tower floor. setInfo reads its name, icon and box flag from sg_tower, and the
 * battle-state methods toggle the battle marker along with whether the icon's collider takes
 * clicks. A click asks C_TrialTower to challenge.
 */
using UnityEngine;

public class TrialTowerPoint: MonoBehaviour {

	public UILabel Name;
	public UISprite Icon;
	public UISprite IconBg;
	public GameObject Boss;
	public GameObject Battle;
	public MVCEventTrigger IconBtn;
		
	private MainCore _root;

	void Awake(){
		_root = SceneConfig.instance()._root;
		IconBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, null)));
	}

	public void setInfo(int id){
		string sql0 = "SELECT * FROM sg_tower WHERE id="+id;
		SQLiteQuery qr0 = new SQLiteQuery (_root.ConnDBInc.DB, sql0); 
		while (qr0.Step()) {
			Name.text = qr0.GetString ("name");
			int box = qr0.GetInteger ("box");
			Icon.spriteName = qr0.GetString ("icon");
			// A box value of 1 marks a boss floor, where the boss marker replaces the icon
			// background. The background is not re-enabled for other values.
			if(box == 1){
				Boss.SetActive(true);
				this.IconBg.gameObject.SetActive(false);
			}else{
				Boss.SetActive(false);
			}
		}
		qr0.Release (); 
	}

	public void setBattleState(){
		Battle.SetActive (true);
		this.IconBtn.transform.GetComponent<BoxCollider> ().enabled = true;
	}

	public void hideBattleState(){
		Battle.SetActive (false);
		this.IconBtn.transform.GetComponent<BoxCollider> ().enabled = false;
	}


	private void on_click(){
		_root.MVCManagerInc.send ("C_TrialTower","challenge",null);
	}
}
