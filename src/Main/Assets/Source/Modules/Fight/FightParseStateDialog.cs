/*
 * Runs dialog script commands: reads a subcommand word, then creates, edits, shows or removes the
 * dialog held in _parent._parent.NowDialog. Cases that read an argument pop three stack entries
 * and the rest pop two, after which run pushes "nil" as the command's result.
 */
using UnityEngine;

// "dialog event content"
public class FightParseState_dialog : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_Dialog dialog = _parent._parent.NowDialog;
		M_FightCard card = _parent._parent.NowCard;
		switch(_com){
			case "add":
				C_Dialog temp = new C_Dialog();
				temp.Build();
				_parent._parent.FightDialogList.Add(temp.Modeler);
				// The previous dialog is destroyed before the new one becomes current, so only the
				// newest dialog stays on screen.
				if(_parent._parent.NowDialog != null){
					_parent._parent.NowDialog.Controler.Destroy();
				}				
				_parent._parent.NowDialog = temp.Modeler;
				_parent._parent.NowDialog.HeadPic = _parent.get_next_word();
				_parent._parent.NowDialog._parent = _parent;
				_parent.stack_pop_num(3);
				break;
			
			case "side":
				dialog.Side = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;
			
			case "name":
				dialog.Name = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;

			case "content":
				dialog.Content = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;
				
			case "run":
				dialog.run();
				_parent.stack_pop_num(2);
				break;

			case "delete":
				if(dialog != null){
					dialog.Controler.Destroy();
				}
				_parent.stack_pop_num(2);
				break;
		}
	}
}
