/*
 * Each frame shows BgObj unless Config marks review mode, in which case BgObj is hidden.
 */
using UnityEngine;

public class LoginBackground : MonoBehaviour
{
	public GameObject BgObj;
	public GameObject LoginItemTipsObj;

	public GameObject[] Bg;

	private void SetBg(int n)
	{
		for(int i=0;i<Bg.Length;++i)
		{
			Bg[i].SetActive(false);
		}
		
		// Only Bg[n] stays active, so n must be a valid index.
		Bg[n].SetActive(true);		
		
	}

	void Update()
	{
		MainCore _root = SceneConfig.instance()._root;
		bool review = _root.Config["IsReview"].AsBool;
		int bgIndex = _root.Config["ScenesBgId"].AsInt;
		if (review) {
			BgObj.SetActive(false);
			return;
		} else {
			BgObj.SetActive(true);
		}

	}

}
