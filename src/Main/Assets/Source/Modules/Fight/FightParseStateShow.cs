/*
 * Opens the end-of-fight result window for "show win" or "show lose", picking the window class
 * from _parent._parent.NowCode and, for one code, from PointId; codes without a branch get
 * C_FightWin or C_FightLose. Two ways of opening are used: most branches build a fresh controller,
 * add it to NowShowWindowList and feed it BattleData, while a few look up a model registered by
 * name in MVCManagerInc and create it only if absent. After either subcommand the fight speed is
 * reset to 1.
 */
using UnityEngine;

// "show win"
public class FightParseState_show : FightParseStateBase {
	private string _com;
	
	public override void run(){
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	
	private void command(){
		M_FightFx fx = _parent._parent.NowFx;
		M_FightCard card = _parent._parent.NowCard;
		// NowCode is compared by calling Equals on it, so a null code throws
		// NullReferenceException in either case.
		string NowCode = _parent._parent.NowCode;
		string PointId = _parent._parent.PointId;
		
		switch(_com){
			case "win":
				
				// Codes 28-5 and 39-5 share the C_PvpWin window with 27-3 below; the only
				// difference is setArenaShow versus setRobShow before the data is loaded.
				if (NowCode.Equals("28-5") || NowCode.Equals("39-5"))
				{
					// C_PvpWin is kept as one named instance: if it already exists it is just
					// shown again and getFileContent is not called, so the window keeps the data
					// it loaded before.
					M_PvpWin model = _parent._root.MVCManagerInc.get_model("C_PvpWin") as M_PvpWin;
					if(model == null){
						C_PvpWin control = new C_PvpWin();
						// Registered by name through add_control instead of Build and
						// NowShowWindowList, so the get_model lookup above finds it next time.
						_parent._root.MVCManagerInc.add_control("C_PvpWin",control);
						control.Modeler.setArenaShow();
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}else{
						model.Controler.show();
					}
				}
				else if (NowCode.Equals("27-3"))
				{
					M_PvpWin model = _parent._root.MVCManagerInc.get_model("C_PvpWin") as M_PvpWin;
					if(model == null){
						C_PvpWin control = new C_PvpWin();
						_parent._root.MVCManagerInc.add_control("C_PvpWin",control);
						control.Modeler.setRobShow();
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}else{
						model.Controler.show();
					}
				}
				else if (NowCode.Equals("35-2"))
				{
					C_BossAccount control = new C_BossAccount();
					control.Build();
					// Windows added to NowShowWindowList are new on every call, so a repeated
					// "show win" builds another instance.
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("14-15") || NowCode.Equals("46-5") || NowCode.Equals("36-30"))
				{
					C_FriendPvPWin control = new C_FriendPvPWin();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("33-2"))
				{
					C_FightWin control = new C_FightWin();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("17-4"))
				{
					// Within 17-4 the window also depends on PointId: "300001" gets
					// C_MoneyTreeRewards, any other id gets the ordinary C_FightWin.
					if (PointId.Equals("300001"))
					{
						C_MoneyTreeRewards control = new C_MoneyTreeRewards();
						control.Build();
						_parent._parent.NowShowWindowList.Add(control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}
					else
					{
						C_FightWin control = new C_FightWin();
						control.Build();
						_parent._parent.NowShowWindowList.Add(control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}
				}
				else if (NowCode.Equals("11-6"))
				{
					C_CheckPvPWin control = new C_CheckPvPWin();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("29-2") || NowCode.Equals("29-9"))
				{
					M_OccupyFightWin model = _parent._root.MVCManagerInc.get_model("C_OccupyFightWin") as M_OccupyFightWin;
					if(model == null){
						C_OccupyFightWin control = new C_OccupyFightWin();
						_parent._root.MVCManagerInc.add_control("C_OccupyFightWin",control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}else{
						model.Controler.show();
					}
				}
				else if (NowCode.Equals("47-9"))
				{
					// 47-9 uses the same result class for both outcomes, as do 35-2 and the
					// 34-7/34-2 pair.
					C_CrossServerFightResult control = new C_CrossServerFightResult();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("29-4"))
				{
					C_GrabFightWin control = new C_GrabFightWin();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("34-7") || NowCode.Equals("34-2"))
				{
					C_PkFightResult control = new C_PkFightResult();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);

				}else{
					C_FightWin control = new C_FightWin();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				// The pop happens only inside win and lose, so an unknown subcommand pops nothing
				// but still pushes "nil" and resets the speed.
				_parent.stack_pop_num(2);
				break;
			
			case "lose":
				// Unlike win, all three of these codes share one C_PvpLose with no arena or rob
				// setter call.
				if (NowCode.Equals("27-3") || NowCode.Equals("28-5") || NowCode.Equals("39-5"))
				{
					M_PvpLose model = _parent._root.MVCManagerInc.get_model("C_PvpLose") as M_PvpLose;
					if(model == null){
						C_PvpLose control = new C_PvpLose();
						_parent._root.MVCManagerInc.add_control("C_PvpLose",control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}else{
						model.Controler.show();
					}
				}
				else if (NowCode.Equals("35-2"))
				{
					C_BossAccount control = new C_BossAccount();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("14-15") || NowCode.Equals("46-5") || NowCode.Equals("36-30"))
				{
					C_FriendPvPLost control = new C_FriendPvPLost();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("47-9"))
				{
					C_CrossServerFightResult control = new C_CrossServerFightResult();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("17-4"))
				{
					// Same PointId split as win: "300001" gets the rewards window, any other id
					// gets C_FightLose.
					if (PointId.Equals("300001"))
					{
						C_MoneyTreeRewards control = new C_MoneyTreeRewards();
						control.Build();
						_parent._parent.NowShowWindowList.Add(control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}
					else
					{
						C_FightLose control = new C_FightLose();
						control.Build();
						_parent._parent.NowShowWindowList.Add(control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}
				}
				else if (NowCode.Equals("11-6"))
				{
					C_CheckPvPLost control = new C_CheckPvPLost();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("29-2") || NowCode.Equals("29-9"))
				{
					// Same reuse rule as the win side: an existing C_OccupyFightLost is shown
					// again without BattleData being reloaded.
					M_OccupyFightLost model = _parent._root.MVCManagerInc.get_model("C_OccupyFightLost") as M_OccupyFightLost;
					if(model == null){
						C_OccupyFightLost control = new C_OccupyFightLost();
						_parent._root.MVCManagerInc.add_control("C_OccupyFightLost",control);
						control.Modeler.getFileContent(_parent._parent.BattleData);
					}else{
						model.Controler.show();
					}
				}
				else if (NowCode.Equals("29-4"))
				{
					C_GrabFightLost control = new C_GrabFightLost();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else if (NowCode.Equals("34-7") || NowCode.Equals("34-2"))
				{
					C_PkFightResult control = new C_PkFightResult();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}else{
					C_FightLose control = new C_FightLose();
					control.Build();
					_parent._parent.NowShowWindowList.Add(control);
					control.Modeler.getFileContent(_parent._parent.BattleData);
				}
				_parent.stack_pop_num(2);
				break;
		}
		// Runs after the switch for every subcommand, so the speed returns to 1 whenever a show
		// command is processed.
		_parent._parent.change_speed(1.0f);
	}
}
