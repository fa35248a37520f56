/*
 * Handles elite script commands: builds and starts the elite panel effect, reinitialises the
 * fight, or shifts the background's location point. Unlike most handlers, run pops two entries for
 * every subcommand after command returns, then pushes "nil".
 */
using UnityEngine;

// "elite event panel"
public class FightParseState_elite : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_pop_num(2);
		_parent.stack_push("nil");
	}
	
	private void command(){
		switch(_com){
			case "panel":
				C_FightElitePanel temp = new C_FightElitePanel();
				temp.Build();
				_parent._parent.FightFxList.Add(temp.Modeler as M_FightFx);
				temp.Modeler._parent = _parent._parent;
				temp.Modeler.run();
				temp.Viewer.transform.parent = _parent._parent.Viewer.ContentMc;
				_parent.no_next();
				break;
			case "init":
				_parent._parent.init_fight();
				break;
			case "init_finish":
				// init_finish and prepare move NowLocationPoint by one in opposite directions.
				_parent._parent.NowBackGround.NowLocationPoint--;
				break;

			case "prepare":
				_parent._parent.NowBackGround.NowLocationPoint++;
				break;
		}
	}
}
