/*
 * Inspector references for the task panel: task list, box buttons and sprites, score bar, reward
 * popups and their buttons. It has no logic of its own, so whatever drives the panel reads and
 * writes these fields directly.
 */
using UnityEngine;

public class V_Task:MonoBehaviour
{
	public MVCEventTrigger ExitBtn;
	public MVCEventTrigger[] BoxBtn;
	public MVCEventTrigger[] RewardBoxtn;
	public Transform ScrollView;
	public Transform TaskItem;
	
	
	public UILabel CurScore;
	public UISprite[] Box_normals;
	public UISprite[] Box_rewards;
	public GameObject[] BoxRewardEffects;
	public UISprite Bar;
	public GameObject RewardObj;
	public UILabel NeedIntegral;
	public MVCEventTrigger RewardBtn;
	public MVCEventTrigger CloseBtn;
	public UISprite RewardBtn_sprite;
	
	public UIButton btn;
	public UILabel num;
	public GameObject Silver;
	public GameObject Gold;
	public GameObject Gift;
	public Transform item;
	public Transform parentItem;
	public MVCEventTrigger certainBtn;
	public MVCEventTrigger closeBtn;
	public Transform Item;
	public Transform ItemIcon;
	
	public GameObject RewardObj2;
	
	public UILabel comStatu;
	public UILabel label;

}
