/*
 * Removes the current card from the card list at once and destroys its controller after a parsed
 * delay, using a linear tween of TweenValue as the timer; the parser stack then drops two entries
 * and gets "nil" pushed.
 */
using UnityEngine;
using Holoville.HOTween;

public class FightParseState_delete_after : FightParseStateBase
{
    public float TweenValue = 0;
    private M_FightCard WaitingDeleteCard = null;
    private float _sec;
    public FightParseState_delete_after()
    {

    }

    public override void run()
    {
        // Invariant culture keeps "0.5" as half a second under any locale.
        _sec = float.Parse(_parent.get_next_word(), System.Globalization.CultureInfo.InvariantCulture);


        command();
        _parent.stack_pop_num(2);
        _parent.stack_push("nil");
    }

    private void command()
    {
        System.Collections.Generic.List<M_FightCard> clist = _parent._parent.CardList;
        M_FightCard card = _parent._parent.NowCard;
        // Kept here because NowCard is cleared below but finish_tween still needs the card.
        WaitingDeleteCard = card;
        for (int i = 0; i < clist.Count; i++)
        {
            if (clist[i].Location == card.Location && clist[i].CardType == card.CardType)
            {
                _parent._parent.CardList.RemoveAt(i);
                // Only the first card matching both location and type is removed.
                break;
            }
        }

        _parent._parent.NowCard = null;

        TweenValue = 0;
        HOTween.To(this, _sec, new TweenParms().Prop("TweenValue", 1f)
                                               .Ease(EaseType.Linear)
                                               .OnComplete(finish_tween));
    }
    void finish_tween()
    {
        WaitingDeleteCard.Controler.Destroy();
    }
}
