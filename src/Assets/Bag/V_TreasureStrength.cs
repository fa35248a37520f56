/*
 * Widget references for the strengthening screen used by M_TreasureStrength, plus a standalone
 * preview of its success sequence. When flag is set in the inspector, Awake wires the strengthen
 * button to play the card animation with 2 cards. After CardTimeInvoke seconds, a success effect
 * with a fixed gain of 3 levels follows. With flag off, nothing is wired and the component only
 * holds references.
 */
using UnityEngine;

public class V_TreasureStrength: MonoBehaviour
{
		public	MVCEventTrigger ReturnBtn;
		public	MVCEventTrigger AutoAddBtn;
		public	MVCEventTrigger StrengthBtn;
		public	GameObject[]	Stars;
		public	UILabel Name;
		public	UILabel Name2;
		public	UILabel Quality;
		public	UILabel StrengthLv;
		public	UISprite Icon;
		public	UISprite IconBg;
		public	UISprite[] AddGoodsIcons;
		public	MVCEventTrigger[] AddGoodsBtn;
		public	MVCEventTrigger[] GoodsIconBtn;
		public	UISprite[] GoodsIconBg;
		public	UILabel CurBouns;
		public	UILabel SkillBouns;
		public	UILabel CostCoin;
		public	UILabel GetExp;
		public	UISprite CurExpBar;
		public	UISprite NextExpBar;
		public	UILabel UserLevel;
		public	UILabel UserName;
		public	UILabel UserVip;
		public	UILabel UserCoin;
		public	UILabel UserGold;
		public	Transform	CardAnimator;
		public	Transform	SuccessAnimator;
		/// <summary>
		/// Delay in seconds between the card animation and the success effect; M_TreasureStrength
		/// reads it as well.
		/// </summary>
		public	float CardTimeInvoke;
		public	Transform	SuccessPanleObj;
		public	bool flag = false;
		/// <summary>
		/// Blocks a new preview run until the success effect has been spawned.
		/// </summary>
		private bool animationBoo = false;
		void Awake ()
		{
				// flag is read only once, in Awake, so changing it later does not wire or unwire
				// the button.
				if (!flag) {
						return;
				}
				StrengthBtn.onClick.Add (new EventDelegate (this, "on_cardStrength_click", new EventData (this)));
		}
		void on_cardStrength_click()
		{
				StrengthSuccessAnimation(false);
		}
		void StrengthSuccessAnimation( bool flag){
				if(animationBoo) return;
				animationBoo = true;
				Transform animator = Instantiate(CardAnimator) as Transform;
				animator.parent = SuccessPanleObj;
				StrengthCombineAnimation card = animator.GetComponent<StrengthCombineAnimation>();
				animator.localPosition = new Vector3(0, -40, 0);
				animator.localScale = Vector3.one;
				card.init(2);
				Invoke("SuccessAnimation", CardTimeInvoke);
		}
		void SuccessAnimation(){
				Transform animator = Instantiate(SuccessAnimator) as Transform;
				animator.parent = SuccessPanleObj;
				animator.localPosition = Vector3.zero;
				animator.localScale = Vector3.one;
				EquipStrengthSuccess success = animator.GetComponent<EquipStrengthSuccess>();
				success.init(3, false);
				animationBoo = false;
		}
}
