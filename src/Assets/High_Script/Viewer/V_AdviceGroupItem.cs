/*
 * Row view: three labels, plus a hero icon template cloned under HeroIconParent.
 */
using UnityEngine;

public class V_AdviceGroupItem:MonoBehaviour
{
	public UILabel ContentTips;
	public UILabel AdviceStars;
	public UILabel ReciveStars;
	public Transform HeroItem;
	public Transform HeroIconParent; 
}
