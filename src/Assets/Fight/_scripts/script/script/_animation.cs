/*
 * Handles animation: reads the next word as an animation name and plays it on the battle's current
 * card if there is one.
 */
using UnityEngine;

public class FightParseState_animation : FightParseStateBase
{
    private string _name;
    public FightParseState_animation()
    {

    }
    public override void run()
    {
        _name = _parent.get_next_word();
        command();
        // Removes the name and the animation keyword below it before nil is pushed.
        _parent.stack_pop_num(2);
        _parent.stack_push("nil");
    }



    private void command()
    {
        M_FightCard card = _parent._parent.NowCard;

        if (card != null)
        {
            card.play_animation(_name);
        }
    }
}
