/*
 * Reads a command word; for "animation" it plays the next word as a camera animation and pops
 * three stack values, while other commands do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightParseState_camera : FightParseStateBase
{
    private string _com;
    static private Dictionary<string, int> fe;
    public FightParseState_camera()
    {

    }

    public override void run()
    {
        _com = _parent.get_next_word_cmd();
        command();
        // Pushed after every command, matched or not.
        _parent.stack_push("nil");
    }

    private void command()
    {
        switch (_com)
        {
            case "animation":
                _parent._parent.play_camera_animation(_parent.get_next_word());
                _parent.stack_pop_num(3);
                break;
        }
    }
}
