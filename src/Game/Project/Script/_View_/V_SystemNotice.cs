/*
 * Holds the two labels of a system notice: the flying text and a time.
 */
using UnityEngine;

public class V_SystemNotice : MonoBehaviour
{
	///飞字
	public UILabel FlyNoticeText;
	public UILabel TimeText;
}
