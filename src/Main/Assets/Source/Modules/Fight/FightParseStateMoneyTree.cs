/*
 * Controls one money-tree effect: add builds it, registers it with the fight effects under the
 * content layer and stores it in _parent._parent.MoneyTree, which hurt, round and delete_self then
 * act on.
 */
using UnityEngine;

// "money_tree add"
public class FightParseState_money_tree : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		switch(_com){
			case "add":
				C_FightYaoQianShu temp = new C_FightYaoQianShu();
				temp.Build();
				_parent._parent.FightFxList.Add(temp.Modeler as M_FightFx);
				temp.Modeler._parent = _parent._parent;
				temp.Modeler.reflash();
				temp.Viewer.transform.parent = _parent._parent.Viewer.ContentMc;
				_parent._parent.MoneyTree = temp.Modeler;
				_parent.stack_pop_num(2);
				break;
				
			case "hurt":
				// Takes an integer argument, e.g. "money_tree hurt 500" calls set_hurt(500);
				// reflash follows so the display shows the new value.
				_parent._parent.MoneyTree.set_hurt(int.Parse(_parent.get_next_word()));
				_parent._parent.MoneyTree.reflash();
				_parent.stack_pop_num(3);
				break;
			
			case "round":
				_parent._parent.MoneyTree.PassRound = int.Parse(_parent.get_next_word());
				_parent._parent.MoneyTree.reflash();
				_parent.stack_pop_num(3);
				break;
			
			case "delete_self":
				_parent._parent.MoneyTree.Controler.Destroy();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
