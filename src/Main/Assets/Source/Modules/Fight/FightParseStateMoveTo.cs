/*
 * Handles "moveto side slot seconds": reads the side, a slot index and a duration, then linearly
 * tweens the current card to that slot in one of four viewer tables (own, ownf, enemy, enemyf).
 * Four words are popped and "nil" is pushed.
 */
using UnityEngine;
using System.Globalization;
using Holoville.HOTween;

// "moveto own 1 1"
public class FightParseState_moveto : FightParseStateBase {
	private string _type;
	private int _location;
	private float _sec;
	
	public override void run(){
		_type = _parent.get_next_word();
		_location = int.Parse(_parent.get_next_word());
		_sec = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
		command();
		_parent.stack_pop_num(4);
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightCard card = _parent._parent.NowCard;
		
		// If _type is none of the four names, position stays the zero vector and the card is
		// tweened to the world origin.
		Vector3 position = new Vector3();
		
		switch(_type){
			case "own":
				position = _parent._parent.Viewer.LocationOwn[_location].position;
				break;
			
			case "ownf":
				position = _parent._parent.Viewer.LocationOwnFight[_location].position;
				break;

			case "enemy":
				position = _parent._parent.Viewer.LocationEnemy[_location].position;
				break;

			case "enemyf":
				position = _parent._parent.Viewer.LocationEnemyFight[_location].position;
				break;
		}
		
		HOTween.To(card.Viewer.transform, _sec, new TweenParms().Prop("position", position).Ease(EaseType.Linear));
	}
}
