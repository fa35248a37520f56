/*
 * Creates, plays and stops fight music; add stores the new track in _parent._parent.NowMusic and
 * attaches it to the content layer.
 */
using UnityEngine;

// "music play"
public class FightParseState_music : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		// Read before the switch, so play and stop act on the track from the latest add and need
		// one to exist.
		M_FightMusic music = _parent._parent.NowMusic;
		
		switch(_com){
			case "add":
				C_FightMusic temp = new C_FightMusic();
				temp.Build();
				temp.Modeler.MusicName = _parent.get_next_word();
				_parent._parent.NowMusic = temp.Modeler;
				temp.Modeler.NormalLayer = _parent._parent.Viewer.ContentMc;
				_parent.stack_pop_num(3);
				break;

			case "play":
				music.run();
				SceneConfig.instance().StopMainAudio();
				_parent.stack_pop_num(2);
				break;

			case "stop":
				music.stop();
				_parent.stack_pop_num(2);
				break;
		}
	}
}
