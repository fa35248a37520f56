/*
 * One hero icon, used both in the preview list and as a draw-result card. After addEventLisener
 * runs, a click opens the hero-info view for heroId, so the caller must set heroId before that
 * click.
 */
using UnityEngine;

public class ShopHeroIcon : MonoBehaviour
{
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public MVCEventTrigger IconBtn;

    public UISprite Tag;
    public SpriteRenderer HeadTexture;
    public UITexture BackGoundTexture;
    public UIGrid Grid;

	//方便外界调用的字段
	public string heroId;

	public void addEventLisener()
	{
		// The listener is added only when IconBtn is assigned; the draw-result cards spawned by
		// M_ShopCard never call this method.
		if (IconBtn != null)
		{
            IconBtn.onClick.Add(new EventDelegate(this,"IconClick", new EventData(this, null)));
		} 
	}

	void IconClick(EventData e)
	{
        MainCore _root = SceneConfig.instance()._root;
		C_HeroInfo control = new C_HeroInfo();
		_root.MVCManagerInc.add_control("C_HeroInfo", control);
		Hero herosd = _root.heroService.LoadSampleById(heroId);
		control.Modeler.SetInfo(herosd, 3);
	}
}
