/*
 * Shows one evolution stage: heroInfo[0] is the level shown as +N and heroInfo[1] the hero id; for
 * example, "5" with HeroLv 3 dims the icon to alpha 80/255.
 */
using UnityEngine;

public class HeroEvolutionItem : MonoBehaviour 
{

	public UILabel StrengthLv;
	public UITexture HeroIcon;
	public GameObject ArrowsObj;

	public void setInfo(string[] heroInfo, int HeroLv) 
	{
		string heroId = heroInfo[1];
		Hero hero = HeroUtil.loadHeroInfoById(heroId);
		StrengthLv.text = "+" + heroInfo[0];
		HeroIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "HeroEvolution");
		ArrowsObj.SetActive(hero.isHasNextEvolution());
		if(System.Convert.ToInt32(heroInfo[0]) > HeroLv) 
		{
			HeroIcon.color = new Color(1f, 1f, 1f, 80/255f);
		}
	}
}
