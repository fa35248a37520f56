/// <summary>
/// Updates the battle top bar. round_text shows the round as text over 15 in label 0, and drop_card
/// counts dropped cards from zero and shows the total in label 1.
/// </summary>
public class M_FightTop : ModelBase
{

	//自身对象
	public V_FightTop Viewer;

	//控制反射对象
	public C_FightTop Controler;

	private int CardTotal;

	public virtual void init()
	{
		Controler.create_view ();
	}

	public virtual void round_text(string _RoundText){
		(Viewer.Map [0].GameObj.GetComponent ("UILabel") as UILabel).text = _RoundText + "/15";
	}

	/// <summary>
	/// 掉落卡牌
	/// </summary>
	public virtual void drop_card()
	{	
		CardTotal ++ ;
		(Viewer.Map [1].GameObj.GetComponent ("UILabel") as UILabel).text = CardTotal.ToString ();
	}
}
