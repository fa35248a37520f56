/*
 * View for the settings menu. M_Menu binds ListBtn entries 1 to 6, reads cardid when exchanging
 * and clones SignInRewardMC when a reward arrives.
 */
using UnityEngine;

public class V_Menu : MonoBehaviour
{
	public MVCEventTrigger[] ListBtn;
	public MVCEventTrigger HideBtn;
	public MVCEventTrigger ExcuteBtn;
	public MVCEventTrigger ExchangeBtn;
	public UIPanel Star_Reward;
	public UIPanel Announcement;

	public UILabel cardid;
	public Transform SignInRewardMC;
	
	//背景音乐
	public  UISprite BgMusic;
	public UIButton BgMusicButton;
	//背景音效
	public  UISprite BgSoundEffect;
	public UIButton BgSoundEffectButton;
	
	public UILabel Dataversion;
}
