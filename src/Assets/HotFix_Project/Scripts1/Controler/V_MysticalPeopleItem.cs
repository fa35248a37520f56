/*
 * Holds the widget references that M_MysticalPeopleItem fills and wires.
 */
using UnityEngine;

public class V_MysticalPeopleItem : ViewBase {

	public UILabel Max;
	public UILabel Cost;
	public MVCEventTrigger ChangeBtn;
	public GrayColor Gray;
	public UILabel NeedCost;
	public Transform Item;
}
