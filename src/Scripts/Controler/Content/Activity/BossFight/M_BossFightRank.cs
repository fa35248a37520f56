/*
 * One row of the boss-fight leaderboard. setItemInfo fills the labels from one rank entry, colours
 * the name by its zero-based rank and stores the entry's user id. Clicking CheckInfo sends code
 * 18-20 for that id. Php_18_20 opens another player's squad view only when the reply's userinfo id
 * matches, because each row that registered in init receives the same reply. Destroy removes that
 * registration.
 */
using UnityEngine;
using SimpleJSON;

public class M_BossFightRank : ModelBase
{
		public V_BossFightRank Viewer;
		public C_BossFightRank Controler;
		//用户ID
		private int UserId;
		//攻击次数
		private int AttackTimes;
		//伤害
		private int Damage;
		//性别
		private int Gender;
		//当前等级
		private int UserLevel;
		//用户昵称
		private string NickName;
		//新玩家查看数据id（复用18-20协议id）
		private int NewFriendId;
		//排名颜色
		Color Purple = new Color (235 / 255f, 102 / 255f, 243 / 255f, 1f);
		/// <summary>
		/// Blue and Green go to zero-based ranks 1 and 2 in changeColor; Purple goes to rank 0.
		/// </summary>
		Color Blue = new Color (42 / 255f, 209 / 255f, 218 / 255f, 1f);
		Color Green = new Color (20 / 255f, 225 / 255f, 36 / 255f, 1f);
		public void init ()
		{
				Viewer.CheckInfo.onClick.Add (new EventDelegate (this, "on_CheckInfo_click", new EventData (this, null)));
				//获得新玩家查看数据id（复用18-20协议id）
				EventCenter.instance ().asyn_add (this, "Php_18_20");
		}
		//获得新玩家查看数据id（复用18-20协议id）
		public void getFriendInfo ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "18-20";
				SendData ["data"] = new JSONClass ();
				SendData ["data"] ["user_id"] = NewFriendId + string.Empty;
				_root.NetProxyInc.send_to_socket_php (SendData, true);
		}
		//获得新玩家查看数据id（复用18-20协议id）
		public void Php_18_20 (EventData e)
		{
				JSONNode recv_data = e.Data as JSONNode;
				JSONNode result = recv_data ["content"];
				JSONNode userinfo = result ["userinfo"];
				// Filters the shared reply so only the row whose player was requested opens the
				// squad view, passing it the whole reply.
				if (userinfo ["id"].AsInt == NewFriendId) {
						C_Squad _controller = new C_Squad ();
						_controller.BuildViewOtherSquad ();
						_controller.ViewOtherModeler.initData (e.Data as JSONNode);
				}
		}
		//查看玩家阵容
		public void on_CheckInfo_click (EventData e)
		{
				getFriendInfo ();
		}
		//设置排行条目数据
		public void setItemInfo (int Rank, JSONNode RankInfo)
		{
				//排行数据
				JSONNode _rankInfo = RankInfo;
				//用户数据
				JSONNode _userInfo = _rankInfo ["userinfo"];
				//玩家ID
				UserId = _rankInfo ["user_id"].AsInt;
				//玩家ID
				NewFriendId = _rankInfo ["user_id"].AsInt;
				//玩家攻击次数
				AttackTimes = _rankInfo ["attacks"].AsInt;
				//自己伤害
				Damage = _rankInfo ["damages"].AsInt;
				//用户性别
				Gender = _userInfo ["gender"].AsInt;
				//用户昵称
				NickName = (string)_userInfo ["nickname"];
				//玩家等级
				UserLevel = _userInfo ["level"].AsInt;
				//排行, 1紫, 2蓝, 3绿, 4~n白
				if (Rank + 1 > 3) {
						// Rank is zero-based, so rows from the fourth onward get a white number;
						// the top three keep the prefab's number colour.
						Viewer.RankNum.color = Color.white;
				}
				changeColor (Rank);
				Viewer.RankNum.text = (Rank + 1) + string.Empty;
				//玩家等级
				Viewer.PlayerLv.text = UserLevel + string.Empty;
				//玩家名字
				Viewer.PlayerName.text = NickName + string.Empty;
				Viewer.CampName.text = "Iuuu";
				//玩家伤害
				Viewer.KillBlood.text = Damage + string.Empty;
		}
		//修改排名标签颜色
		public void changeColor (int Rank)
		{
				// Colours the player name, not the number: 0 purple, 1 blue, 2 green, others
				// white.
				if (Rank == 0) {
						//1紫
						Viewer.PlayerName.color = Purple;
				} else if (Rank == 1) {
						//2蓝
						Viewer.PlayerName.color = Blue;
				} else if (Rank == 2) {
						//3绿
						Viewer.PlayerName.color = Green;
				} else {
						//其他白 0xffffff
						Viewer.PlayerName.color = Color.white;
				}
		}
		/// <summary>
		/// destroyItem in M_BossFight calls this for each row before the list is cleared.
		/// </summary>
		public void Destroy ()
		{
				EventCenter.instance ().remove (this, "Php_18_20");
		}
}
