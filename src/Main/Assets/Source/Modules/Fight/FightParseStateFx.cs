/*
 * Interprets the fx script command: run reads a subcommand word, command() applies it, and "nil"
 * is pushed onto the parent's stack as the result. Most subcommands act on the parent's current
 * effect NowFx. "add" replaces NowFx after building a C_FightFx and adding its Modeler to
 * FightFxList, so an add comes before the commands that configure and finally run that effect.
 * Positions come from the viewer's slot tables, a card's transform or scaled literal coordinates.
 * Each case pops as many stack entries as its command line has words.
 */
using UnityEngine;
using System.Globalization;

// "fx delete name"
public class FightParseState_fx : FightParseStateBase {
	private string _com;
	
	/// <summary>
	/// The nil push happens even when _com matches no case, and then nothing is popped.
	/// </summary>
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		// fx and card are read once before the switch, so during "add" fx still refers to the
		// previous effect; only later commands see the new one.
		M_FightFx fx = _parent._parent.NowFx;
		M_FightCard card = _parent._parent.NowCard;
		switch(_com){
			case "delete":
				_parent._parent.remove_fx_by_name(_parent.get_next_word());
				// Three pops cover "fx delete name": the keyword, the subcommand and the name.
				_parent.stack_pop_num(3);
				break;

			case "add":
				C_FightFx temp = new C_FightFx();
				temp.Build();
				temp.Modeler._parent = _parent._parent;
				_parent._parent.FightFxList.Add(temp.Modeler);
				_parent._parent.NowFx = temp.Modeler;
				_parent._parent.NowFx.FxName = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;

			case "name":
				fx.Name = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;

			case "location":
				string type = _parent.get_next_word();
				// "now" reads no index and uses the current card's own slot: an own card uses
				// LocationOwn, any other CardType uses LocationEnemy, so only three words are
				// popped.
				if(type == "now"){
					if(card.CardType == "own"){
						fx.Postion = _parent._parent.Viewer.LocationOwn[card.Location].position;
					}else{
						fx.Postion = _parent._parent.Viewer.LocationEnemy[card.Location].position;
					}
					_parent.stack_pop_num(3);
				}else{
					int location = int.Parse(_parent.get_next_word());
					// A type other than the four listed leaves Postion unchanged, but the index
					// word is still consumed and four entries are popped.
					switch(type){
						case "own":
							fx.Postion = _parent._parent.Viewer.LocationOwn[location].position;
							break;
						case "ownf":
							fx.Postion = _parent._parent.Viewer.LocationOwnFight[location].position;
							break;
						case "enemy":
							fx.Postion = _parent._parent.Viewer.LocationEnemy[location].position;
							break;
						case "enemyf":
							fx.Postion = _parent._parent.Viewer.LocationEnemyFight[location].position;
							break;
					}
					_parent.stack_pop_num(4);
				}
				break;

			case "location_card":
				string type1 = _parent.get_next_word();
				int location1 = int.Parse(_parent.get_next_word());
				M_FightCard card1 = _parent._parent.get_card(type1,location1);
				// When get_card finds no card for that side and slot, the effect falls back to
				// NowCardPosition.
				if(card1 == null){
					fx.Postion = _parent._parent.NowCardPosition;
				
				}else{
					fx.Postion = card1.Viewer.transform.position;
				}
				_parent.stack_pop_num(4);
				break;	

			case "location_position":
				// Each coordinate is parsed with the invariant culture, so "0.5" always uses a
				// dot, and is multiplied by the matching NGUIRoot scale component; for example x
				// 100 with a root scale x of 0.0025 gives 0.25.
				Vector3 location2 = new Vector3(
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.x,
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.y,
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.z
				);
				fx.Postion = location2;
				_parent.stack_pop_num(5);
				break;

			case "rotation":
				Vector3 NowPosition = card.Viewer.transform.position;
				// The point passed to set_roation is 2000 units above the current card on y, with
				// x and z unchanged.
				NowPosition = new Vector3(NowPosition.x,NowPosition.y + 2000,NowPosition.z);
				fx.set_roation(NowPosition);
				_parent.stack_pop_num(2);
				break;

			case "random_position":
				fx.IsRandomPosition = true;
				_parent.stack_pop_num(2);
				break;

			case "moveto_position":
				Vector3 location3 = new Vector3(
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.x,
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.y,
					float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture)*_parent._parent._root.NGUIRoot.localScale.z
				);
				// Same scaled coordinates as location_position, but handed to set_tween instead of
				// being written to Postion.
				fx.set_tween(location3);
				_parent.stack_pop_num(5);
				break;
			
			case "moveto":
				string type2 = _parent.get_next_word();
				// Same slot selection as "location", including the "now" branch, routed to
				// set_tween.
				if(type2 == "now"){
					if(card.CardType == "own"){
						fx.set_tween(_parent._parent.Viewer.LocationOwn[card.Location].position);
					}else{
						fx.set_tween(_parent._parent.Viewer.LocationEnemy[card.Location].position);
					}
					_parent.stack_pop_num(3);
				}else{
					int location = int.Parse(_parent.get_next_word());
					switch(type2){
						case "own":
							fx.set_tween(_parent._parent.Viewer.LocationOwn[location].position);
							break;
						case "ownf":
							fx.set_tween(_parent._parent.Viewer.LocationOwnFight[location].position);
							break;
						case "enemy":
							fx.set_tween(_parent._parent.Viewer.LocationEnemy[location].position);
							break;
						case "enemyf":
							fx.set_tween(_parent._parent.Viewer.LocationEnemyFight[location].position);
							break;
					}
					_parent.stack_pop_num(4);
				}
				break;

			case "dtime":
				float dtime = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
				fx.Dtime = dtime;
				_parent.stack_pop_num(3);
				break;

			case "blood":
				string blood = _parent.get_next_word();
				fx.Text1 = blood;
				_parent.stack_pop_num(3);
				break;

			case "round":
				string prev_round = _parent.get_next_word();
				string post_round = _parent.get_next_word();
				// round stores two words while blood stores one; both write Text1.
				fx.Text1 = prev_round;
				fx.Text2 = post_round;
				_parent.stack_pop_num(4);
				break;

			case "diaobao":
				fx.DiaoBaoPicName = _parent.get_next_word();
				fx.SkillName = _parent.get_next_word();
				_parent.stack_pop_num(4);
				break;
			
			case "delay":
				fx.DelayTime = float.Parse(_parent.get_next_word(), CultureInfo.InvariantCulture);
				_parent.stack_pop_num(3);
				break;

			case "animation":
				fx.AnimationName = _parent.get_next_word();
				_parent.stack_pop_num(3);
				break;
			
			case "run":
				// The layers are assigned just before fx.run(): Layer[2] becomes BloodLayer and
				// ContentMc becomes NormalLayer.
				fx.BloodLayer = _parent._parent.Viewer.Layer[2];
				fx.NormalLayer = _parent._parent.Viewer.ContentMc;
				fx.run();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
