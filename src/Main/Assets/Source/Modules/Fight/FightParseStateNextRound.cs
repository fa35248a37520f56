/*
 * Advances the fight one round, replacing the keyword with "nil".
 */
using UnityEngine;

// "next_round"
public class FightParseState_nextround : FightParseStateBase {
	public override void run(){
		_parent._parent.next_round();
		_parent.stack_pop_num(1);
		_parent.stack_push("nil");
	}
}
