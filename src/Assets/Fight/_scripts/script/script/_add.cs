/*
 * Handles the add keyword: builds a new fight card controller, makes the battle its model's parent
 * and the model the current card, then replaces the keyword on the stack with nil.
 */
using UnityEngine;

public class FightParseState_add : FightParseStateBase
{
    public FightParseState_add()
    {

    }

    public override void run()
    {
        add_a_card();
        _parent.stack_pop_num(1);
        _parent.stack_push("nil");
    }
    //////////////////////////////////////////////

    //产生card
    private void add_a_card()
    {
        C_FightCard tC = new C_FightCard();
        tC.Build();
        tC.Modeler._parent = _parent._parent;

        // Later commands such as animation and delete act on this current card.
        _parent._parent.set_now_card(tC.Modeler);
    }
}
