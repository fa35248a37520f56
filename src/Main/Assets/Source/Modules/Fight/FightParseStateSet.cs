/*
 * Handles "set property value" on the current card: run reads the property and exactly one value
 * word, command() dispatches to the matching M_FightCard member, and the three words are popped
 * before "nil" is pushed.
 */
using UnityEngine;
using System.Globalization;

// "set type own"
public class FightParseState_set : FightParseStateBase {
	private string _com;
	private string _value;

	public override void run(){
		_com = _parent.get_next_word_cmd();
		_value = _parent.get_next_word();
		command();
		_parent.stack_pop_num(3);
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightCard card = _parent._parent.NowCard;
		// With no current card nothing changes, but run still pops the three words.
		if(card == null){
			return;
		}
		
		switch(_com){
			case "type":
				card.set_type(_value);
				break;
			
			case "location":
				int index2 = int.Parse(_value);
				// The slot table follows CardType at this moment: "own" uses LocationOwn, any
				// other value uses LocationEnemy, both indexed by the parsed value.
				if(card.CardType == "own"){
					card.set_location(index2,_parent._parent.Viewer.LocationOwn[index2].position);
				}else{
					card.set_location(index2,_parent._parent.Viewer.LocationEnemy[index2].position);
				}
				break;
			
			case "head":
				card.change_head(_value);
				break;

			case "bighead":
				card.change_bighead(_value);
				break;
			
			case "name":
				card.set_name(_value);
				break;
			
			case "id":
				card.Id = _value;
				break;

			case "bg":
				card.change_background(_value);
				break;
			
			case "buff_add":
				card.buff_fx_add(_value);
				break;
				
			case "buff_delete":
				card.buff_fx_delete(_value);
				break;
			
			case "buff_clear":
				card.buff_fx_clear(_value);
				break;
				
			case "blood":
				// blood and scale parse floats with the invariant culture, while power parses an
				// integer.
				card.set_blood(float.Parse(_value, CultureInfo.InvariantCulture));
				break;

			case "power":
				card.set_power(int.Parse(_value));
				break;
				
			case "reset_position":
				card.reset_location();
				break;

			case "scale":
				card.set_scale(float.Parse(_value, CultureInfo.InvariantCulture));
				break;
		}
	}
}
