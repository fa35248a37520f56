/*
 * Interprets sound script commands: "add" builds a C_FightSound, registers its Modeler in
 * FightSoundList, names it and makes it NowSound with ContentMc as its layer. "play" and "delay"
 * act on NowSound, so an add must come first.
 */
using UnityEngine;

// "sound play"
public class FightParseState_sound : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		// This is read before the switch, so during "add" it is still the previous sound.
		M_FightSound music = _parent._parent.NowSound;
		
		switch(_com){
			case "add":
				C_FightSound temp = new C_FightSound();
				temp.Build();
				_parent._parent.FightSoundList.Add(temp.Modeler);
				temp.Modeler.MusicName = _parent.get_next_word();
				_parent._parent.NowSound = temp.Modeler;
				temp.Modeler.NormalLayer = _parent._parent.Viewer.ContentMc;
				_parent.stack_pop_num(3);
				break;

			case "play":
				music.run();
				_parent.stack_pop_num(2);
				break;

			case "delay":
				music.DelayTime = float.Parse(_parent.get_next_word(), System.Globalization.CultureInfo.InvariantCulture);
				_parent.stack_pop_num(3);
				break;
		}
	}
}
