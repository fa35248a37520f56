/*
 * Handles "wait seconds": calls no_next on the parser and asks the fight object to wait;
 * on_wait_second_callback then calls next.
 */
using UnityEngine;
using System.Globalization;

// "wait 0.4"
public class FightParseState_wait : FightParseStateBase {
	private float _sec;
	
	public override void run(){
		_sec = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
		command();
		_parent.stack_pop_num(2);
		_parent.stack_push("nil");
	}
	
	private void command(){
		_parent.no_next();
		_parent._parent.wait_second(_sec);
	}
	
	public override void on_wait_second_callback(){
		_parent.next();
	}
}
