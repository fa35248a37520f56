/*
 * Reinitialises the fight through init_fight, then replaces the single keyword with "nil".
 */
using UnityEngine;

// "init"
public class FightParseState_init : FightParseStateBase {
	public override void run(){
		command();
		_parent.stack_pop_num(1);
		_parent.stack_push("nil");
	}

	private void command(){
		_parent._parent.init_fight();
	}
}
