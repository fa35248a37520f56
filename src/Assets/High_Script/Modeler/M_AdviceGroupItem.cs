/*
 * Fills one advice row: three labels get their text unchanged. The member string is split on
 * commas into hero ids, and each id is looked up in the local sg_hero table and shown as a hero
 * icon under HeroIconParent.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_AdviceGroupItem:ModelBase
{
	public V_AdviceGroupItem Viewer;
	public C_AdviceGroupItem Controler;
	//[Invoked when script is loaded]
	public void init()
	{


	}

	public void setInfo(string member, string desc, string recive, string advice)
	{
		Viewer.ContentTips.text = desc;
		Viewer.AdviceStars.text = advice;
		Viewer.ReciveStars.text = recive;

		setIconInfo(member);
	}

	private void setIconInfo(string member)
	{

		// e.g. "101,x,205" gives ids 101 and 205; a non-numeric part, or an id with no table row,
		// adds no icon.
		string[] idArr = member.Split(","[0]);
		int cout = idArr.Length;
		for(int i=0; i<cout; i++)
		{
			int heroId;
			if (!int.TryParse(idArr[i], out heroId))
				continue;
			// heroId is a parsed int, so only its digits and an optional minus sign go into the
			// statement text.
			string sql = "SELECT * FROM sg_hero WHERE id = " + heroId;

				SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
				if (qr.Step ())
				{
					JSONNode heroUse = qr.GetOneData ();
					//常规武将 获取UI
					Transform heroIcon = Instantiate (Viewer.HeroItem) as Transform;
					heroIcon.parent = Viewer.HeroIconParent;
					heroIcon.localScale = Vector3.one;
					C_CommonIcon cont = new C_CommonIcon ();
					cont.Build (heroIcon.gameObject, base.transform);
					int star = heroUse ["stars"].AsInt;
					int color = heroUse ["color"].AsInt;
					// The background comes from the hero's color index; stars, head picture and
					// name come from the same row, which is also passed whole.
					string bgColor = ColorBgUtil.getBgColor1ByIndex(color);
					cont.Modeler.setUIInfo (CommonIconInfo.HeroIcon, heroUse ["headpic"], bgColor, star, heroUse ["name"],string.Empty, heroUse);
				}
				// Released whether or not a row was found.
				qr.Release ();
		}

	}
}
