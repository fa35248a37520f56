/*
 * Holds the references for the guild creation screen: a scrolling list with search, a create panel
 * with a name input, and two create buttons.
 */
using UnityEngine;
using SimpleJSON;

public class V_GuildCreate : MonoBehaviour {
public MVCEventTrigger BackBtn;
public MVCEventTrigger MoreBtn;
/// <summary>
/// GuildCreateItem is a single item transform used alongside the Wrap list.
/// </summary>
public Transform GuildCreateItem;
public UIScrollView ScrollView;
public UIWrapContent Wrap;
public UIInput SearchInput;
public MVCEventTrigger SearchBtn;
public MVCEventTrigger RankingBtn;
public GameObject CreateObj;
public MVCEventTrigger CreateBtn;
public UIInput GuildInputName;
public MVCEventTrigger GoldCreateBtn;
public MVCEventTrigger CoinCreateBtn;
public MVCEventTrigger CloseBtn;

		
}
