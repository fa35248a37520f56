/*
 * Selects the current card for later commands by matching a type word and a numeric position
 * against _parent._parent.CardList, then pops three entries and pushes "nil".
 */
using UnityEngine;
using System.Collections.Generic;

// "get own 1"
public class FightParseState_get : FightParseStateBase {
	private string _type;
	private int _postion;
	
	public override void run(){
		_type = _parent.get_next_word();
		_postion = int.Parse(_parent.get_next_word());
		set_now_card();
		_parent.stack_pop_num(3);
		_parent.stack_push("nil");
	}
	
	private void set_now_card(){
		List<M_FightCard> temp = _parent._parent.CardList;
		for(int i = 0;i < temp.Count ;i++){
			// The first match wins, and with no match the current card is left unchanged.
			if(temp[i].CardType == _type && temp[i].Location == _postion){
				_parent._parent.set_now_card(temp[i]);
				return;	
			}
		}
	}	
}
