/*
 * None of the three classes adds members; each only names its base view.
 */
using UnityEngine;

//邮件回放与好友切磋的结算界面, 与抢夺结算界面相同
public class V_CheckPvPWin : V_GrabFightWin
{
}

public class V_CheckPvPLost : V_GrabFightLost
{
}

public class V_FriendPvPLost : V_GrabFightLost
{
}
