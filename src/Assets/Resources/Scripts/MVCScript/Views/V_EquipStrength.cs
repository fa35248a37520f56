/*
 * Holds the strengthen screen's widget references and, when flag is set before Awake, runs a local
 * strengthen animation from its own buttons. A click plays the hammer prefab under the equipment
 * icon, then after TimeInvoke seconds plays the success prefab under this object. animationBoo
 * stays true between those two steps, and while it is true further clicks return early. No request
 * is sent from here.
 */
using UnityEngine;

public class V_EquipStrength : MonoBehaviour 
{
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger StrengthBtn;
	public MVCEventTrigger AutoStrengthBtn;
	
	public GameObject[] Stars;
	
	public UILabel Name;
	public UILabel Name2;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Quality;
	public UILabel StrengthCost;
	
	public UILabel StrengthLv;
	public UILabel CurStrengthLv;
	
	public UILabel Bouns;
	
	public Transform ChuiziAnimator;
	public Transform SuccessAnimator;
	public Transform EquipIconObj;
	public float TimeInvoke;
	public Transform SuccessPanleObj;
	
	public GameObject SuitEffect;
	
	public UIGrid StarGrid;
	
	private bool animationBoo = false;
	public bool flag = false;
	/// <summary>
	/// Handlers are attached only if flag is already true when Awake runs; setting it afterwards
	/// adds nothing.
	/// </summary>
	void Awake()
	{
		if (flag)
		{
			StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "StrengthBtn")));
			AutoStrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "AutoStrengthBtn")));
		}
	}
	
	/// <summary>
	/// Ignored while an animation runs; StrengthBtn maps to strength(0), AutoStrengthBtn to
	/// strength(1), and other names do nothing.
	/// </summary>
	private void on_click(EventData e)
	{
		if(animationBoo == true)
		{
			return;
		}
		switch(e.Name)
		{
		case "StrengthBtn":
			strength(0);
			break;
		case "AutoStrengthBtn":
			strength(1);
			break;
		}
	}
	
	private void strength(int auto)
	{

		StrengthSuccessAnimation();
	}
	private void StrengthSuccessAnimation()//成功动画调用
	{
		animationBoo = true;
		
		// The hammer copy is parented to EquipIconObj and reset to zero position and unit scale so
		// it sits on the icon whatever transform the prefab was saved with.
		Transform loadingTransForm = GameObject.Instantiate(ChuiziAnimator) as Transform;
		loadingTransForm.parent = EquipIconObj;
		loadingTransForm.localPosition=Vector3.zero;
		loadingTransForm.localScale=Vector3.one;
		
		this.Invoke("SuccessAnimation",TimeInvoke);//延时调动
	}
	
	private void SuccessAnimation()
	{
		Transform loadingTransForm = GameObject.Instantiate(SuccessAnimator) as Transform;
		loadingTransForm.parent = transform;
		loadingTransForm.localPosition=Vector3.zero;
		loadingTransForm.localScale=Vector3.one;
		
		// Clearing the flag here, after the delay, is what lets clicks through again.
		animationBoo = false;
	}
	
}
