/*
 * Shows, sets, orders or hides the top and bottom power displays on _parent._parent.
 */
using UnityEngine;

// "power top-first"
public class FightParseState_power : FightParseStateBase {
	private string _com;
	private string _value;

	public override void run(){
		_com = _parent.get_next_word_cmd();
		// The value word is read for every subcommand, before the switch, though only top-set and
		// bottom-set use it and pop three entries; the others pop two.
		_value = _parent.get_next_word();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		switch(_com){
			case "top":
				_parent._parent.show_toppower();
				_parent.stack_pop_num(2);
				break;
			
			case "top-set":
				_parent._parent.set_toppower(_value);
				_parent.stack_pop_num(3);
				break;

			case "bottom":
				_parent._parent.show_bottompower();
				_parent.stack_pop_num(2);
				break;

			case "bottom-set":
				_parent._parent.set_bottompower(_value);
				_parent.stack_pop_num(3);
				break;

			case "top-first":
				_parent._parent.set_toppower_first();
				_parent.stack_pop_num(2);
				break;

			case "bottom-first":
				_parent._parent.set_bottompower_first();
				_parent.stack_pop_num(2);
				break;

			// hide has no per-side form; it hides both displays.
			case "hide":
				_parent._parent.hide_toppower();
				_parent._parent.hide_bottompower();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
