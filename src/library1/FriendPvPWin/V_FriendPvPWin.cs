using UnityEngine;

//好友切磋胜利, 与抢夺胜利界面相同
public class V_FriendPvPWin : V_GrabFightWin
{
}
