/*
 * Labels that the welfare model fills from the 38-11 reply.
 */
using UnityEngine;

public class V_WelfareActivity : ViewBase
{
	public UILabel Instroduction;
	public UILabel Reward;
	public UILabel ActivityTime;
	public UILabel Title;

	public V_WelfareActivity ()
	{
	}
}
