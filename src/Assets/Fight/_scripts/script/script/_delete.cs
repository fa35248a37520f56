/*
 * Handles delete: destroys the current card's controller, drops the card from CardList and clears
 * NowCard; a current card must be set.
 */
using UnityEngine;

public class FightParseState_delete : FightParseStateBase
{
    public FightParseState_delete()
    {

    }

    public override void run()
    {
        command();
        _parent.stack_pop_num(1);
        _parent.stack_push("nil");
    }



    private void command()
    {
        System.Collections.Generic.List<M_FightCard> clist = _parent._parent.CardList;
        M_FightCard card = _parent._parent.NowCard;
        card.Controler.Destroy();

        for (int i = 0; i < clist.Count; i++)
        {
            // Matched by location and card type, not by reference, and only the first match is
            // removed.
            if (clist[i].Location == card.Location && clist[i].CardType == card.CardType)
            {
                _parent._parent.CardList.RemoveAt(i);
                break;
            }
        }

        _parent._parent.NowCard = null;
    }
}
