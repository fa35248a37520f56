/*
 * Leaves the fight script for other screens: it opens a controller from an MVCConfig entry named
 * by the next word, ends the copy-point story, or reinitialises the root.
 */
using UnityEngine;

// "jumpto mvc sa_Code"
public class FightParseState_jumpto : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightMap backGround = _parent._parent.NowBackGround;
		
		switch(_com){
			case "mvc":
				_parent._parent._root.MVCManagerInc.add_control_json(_parent._parent._root.MVCConfig[_parent.get_next_word()]);
				_parent.stack_pop_num(3);
				break;
			
			case "backToPoint":
				// Needs a registered C_CopyPoint model; otherwise the as-cast yields null and
				// end_story throws.
				M_CopyPoint model = _parent._parent._root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
				model.end_story();
				_parent.stack_pop_num(2);
				break;
			
			case "opening_end":
				_parent._parent._root.init();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
