/*
 * Updates the fight's top banner: round passes one word to round_text and pops three entries,
 * drop_card takes no argument and pops two, and "nil" is pushed either way.
 */
using UnityEngine;

// "top_banner round-power b_Skill_100003"
public class FightParseState_top_banner : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightMap backGround = _parent._parent.NowBackGround;
		switch(_com){
			case "round":
				_parent._parent.TopBanner.round_text(_parent.get_next_word());
				_parent.stack_pop_num(3);
				break;
			
			case "drop_card":
				_parent._parent.TopBanner.drop_card();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
