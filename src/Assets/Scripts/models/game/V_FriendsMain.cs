/*
 * Scene references for the friends window: the tab buttons, sprites and panels; the parents for
 * the four lists with their shared row template; placeholder objects and counter labels; the batch
 * power, send, refresh and search actions; and the dialogs for friend actions, adding, messages,
 * deleting, sparring and removing from the blacklist.
 */
using UnityEngine;

public class V_FriendsMain : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	/// <summary>
	/// TabBtns, TabSprite and Panels are separate arrays, whose ordering is fixed by whatever code
	/// reads them.
	/// </summary>
	public MVCEventTrigger[] TabBtns;
	public UISprite[] TabSprite;
	public Transform[] Panels;
	//好友/体力/黑名单/推荐列表的父级, 列表项预设
	public Transform FriendPanel;
	public Transform PowerScroll;
	public Transform BlackPanel;
	public Transform NewFriendPanel;
	/// <summary>
	/// One row prefab serves as the list item template for all the friend lists.
	/// </summary>
	public Transform FriendItem;
	public GameObject FriendEmpty;
	public GameObject PowerEmpty;
	public GameObject BlackEmpty;
	public UILabel FriendNum;
	public UILabel FriendRemain;
	public UILabel GetPowerRemain;
	public UILabel BlackNum;
	public UILabel UserRemain;
	public UILabel CanChallenge;
	public Transform RedPot;
	public UILabel RedPotNum;
	public MVCEventTrigger GetAllPower;
	public MVCEventTrigger OneKeySend;
	public MVCEventTrigger RefreshRecommend;
	public MVCEventTrigger SearchFriend;
	public UIInput SearchName;
	//好友操作菜单
	public Transform FriendCom;
	public UILabel FriendComName;
	public MVCEventTrigger FriendComClose;
	/// <summary>
	/// An array of action buttons inside the friend operation menu.
	/// </summary>
	public MVCEventTrigger[] FriendBtn;
	//添加好友
	public Transform AddFriendPanel;
	public UIInput AddWords;
	public MVCEventTrigger AddConfirm;
	public MVCEventTrigger AddCancle;
	public MVCEventTrigger CloseAddPanel;
	//留言
	public Transform LeaveWord;
	public UIInput LeaveWordText;
	public MVCEventTrigger LeaveWordComfirm;
	public MVCEventTrigger LeaveWordCancle;
	public MVCEventTrigger LeaveWordClose;
	//删除好友
	public Transform DelectFriend;
	public UILabel DelectNam;
	public MVCEventTrigger DelectComfirm;
	public MVCEventTrigger DelectCancle;
	public MVCEventTrigger DelectClose;
	//切磋
	public Transform FriendChallenge;
	public MVCEventTrigger ChallengeComfirm;
	public MVCEventTrigger ChallengeCancle;
	public MVCEventTrigger ChallengeClose;
	//移出黑名单
	public Transform BlackAlert;
	public MVCEventTrigger BlackCancleComfirm;
	public MVCEventTrigger BlackCancleCancle;
	public MVCEventTrigger BlackCancleClose;
}
