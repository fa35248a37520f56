/*
 * Holds scene references for the battle screen and has no logic of its own: separate enemy and own
 * location arrays, separate fight location arrays, layer roots, content containers, two buttons,
 * and top and bottom power displays.
 */
using UnityEngine;

public class V_Battle : ViewBase
{
	public Transform[] LocationEnemy;
	public Transform[] LocationOwn;
	public Transform[] LocationEnemyFight;
	public Transform[] LocationOwnFight;
	public Transform[] Layer;
	public Transform ContentMc;
	public Transform EnemyContentMc;
	public Transform TopPoint;
	public Transform BackGround;
	public Transform LocationUp;
	public MVCEventTrigger BackwardBt;
	public MVCEventTrigger SpeedUpBt;
	public UISprite SpeedUpPic;
	public UILabel TopPower;
	public Transform TopPowerFirst;
	public Transform TopPowerMc;
	public UILabel BottomPower;
	public Transform BottomPowerFirst;
	public Transform BottomPowerMc;
}
