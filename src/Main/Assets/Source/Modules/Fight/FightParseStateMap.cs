/*
 * Interprets map script commands against the current background NowBackGround: "add" calls
 * init_map and names the result, "num" and "dtime" set Nums and Dtime, and "run" or "tween" start
 * it. Each case pops one stack entry per word of its command.
 */
using UnityEngine;
using System.Globalization;

// "map add name"
public class FightParseState_map : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightMap backGround = _parent._parent.NowBackGround;
		switch(_com){
			case "add":
				// The name is written through NowBackGround read again after init_map, not through
				// the backGround local captured before the switch.
				_parent._parent.init_map();
				_parent._parent.NowBackGround.Name = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;

			case "num":
				backGround.Nums = int.Parse(_parent.get_next_word());
				_parent.stack_pop_num(3);
				break;

			case "dtime":
				backGround.Dtime = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
				_parent.stack_pop_num(3);
				break;

			case "run":
				backGround.run();
				_parent.stack_pop_num(2);
				break;

			case "tween":
				backGround.tween();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
