/*
 * init shows only Cards[0..cardNum-1] (3 shows three, 0 shows none), then destroys the object
 * after LifeTime seconds.
 */
using UnityEngine;

//吞噬材料的特效: 显示 cardNum 张材料卡飞向主卡, 播完自己销毁
public class StrengthCombineAnimation : MonoBehaviour
{
	public GameObject[] Cards;//1-5
	public float LifeTime = 1f;

	public void init(int cardNum)
	{
		for (int i = 0; i < Cards.Length; i++)
		{
			Cards[i].SetActive(i < cardNum);
		}
		Invoke("on_finish", LifeTime);
	}

	private void on_finish()
	{
		Destroy(gameObject);
	}
}
