/*
 * Holds the serialized labels and enemy and own position anchors for a guild copy fight.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyFight : MonoBehaviour {
public MVCEventTrigger BattleInfoBtn;
public UILabel BallNum;
public UILabel XXNum;
public UILabel CoinNum;
public UILabel EnemyNum;
public Transform[] LocationEnemy;
public Transform[] LocationOwn;

		
}
