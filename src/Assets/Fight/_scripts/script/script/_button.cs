/*
 * Handles button: reads one subcommand without the keyword check and shows or hides the battle's
 * skip or speed-up button.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightParseState_button : FightParseStateBase
{
    private string _com;
    static private Dictionary<string, int> fc;
    public FightParseState_button()
    {

    }

    public override void run()
    {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_push("nil");
    }

    private void command()
    {
        // Each known subcommand pops itself and the button keyword; an unknown one pops nothing,
        // leaving both under the nil pushed by run.
        switch (_com)
        {
            case "show_skip":
                _parent._parent.show_skipfight_bt();
                _parent.stack_pop_num(2);
                break;
            case "hide_skip":
                _parent._parent.hide_skipfight_bt();
                _parent.stack_pop_num(2);
                break;
            case "show_speed":
                _parent._parent.show_speedup_bt();
                _parent.stack_pop_num(2);
                break;
            case "hide_speed":
                _parent._parent.hide_speedup_bt();
                _parent.stack_pop_num(2);
                break;
        }
    }
}
