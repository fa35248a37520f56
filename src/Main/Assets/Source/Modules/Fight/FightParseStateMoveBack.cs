/*
 * Handles "moveback seconds": linearly tweens the current card back to slot card.Location in
 * LocationOwn for an "own" card, otherwise LocationEnemy, over the parsed seconds, then pops both
 * words and pushes "nil".
 */
using UnityEngine;
using System.Globalization;
using Holoville.HOTween;

// "moveback 0.4"
public class FightParseState_moveback : FightParseStateBase {
	private float _sec;
	
	public override void run(){
		_sec = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
		command();
		_parent.stack_pop_num(2);
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightCard card = _parent._parent.NowCard;
		
		Vector3 position;
		
		if(card.CardType == "own"){
			position = _parent._parent.Viewer.LocationOwn[card.Location].position;
		}else{
			position = _parent._parent.Viewer.LocationEnemy[card.Location].position;
		}
		
		HOTween.To(card.Viewer.transform, _sec, new TweenParms().Prop("position", position).Ease(EaseType.Linear));
	}
}
