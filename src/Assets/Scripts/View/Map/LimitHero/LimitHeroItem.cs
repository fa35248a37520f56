/*
 * Shows one ranking row: Awake finds the child name and score labels, and setInfo prints the
 * zero-based rank plus one in front of the name.
 */
using UnityEngine;

public class LimitHeroItem : MonoBehaviour 
{
	public UILabel name;
	public UILabel score;	
	private void Awake()
	{
		name = transform.Find("name").GetComponent<UILabel>();
		score = transform.Find("score").GetComponent<UILabel>();
	}
	
	private void Start ()
    {
		
	}

	public void setInfo(int rankNum,string name,string score)
	{
		this.name.text = (rankNum + 1) + "."+ name;
		this.score.text = score;
	}
}
