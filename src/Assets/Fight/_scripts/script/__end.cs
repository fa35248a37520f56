using UnityEngine;

public class FightParseState__end : FightParseStateBase
{
    public FightParseState__end()
    {

    }

    public override void run()
    {
        output();//输出可能堆栈：add animation get dialog death delete dialog delete nil nil
        _parent.stack_empty();
    }
    private void output()
    {
        _parent.stack_pop();
        if (_parent.is_stack_empty())
        {
            _parent.std_out("栈顶空");
        }
    }
}
