// "log text1 text2"
public class FightParseState_log : FightParseStateBase {

	public override void run(){
		// Discards two stack entries and pushes "nil"; nothing is logged here.
		_parent.stack_pop_num(2);
		_parent.stack_push("nil");
	}
}
