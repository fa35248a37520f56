/*
 * Drives the destiny upgrade screen. init subscribes the buttons and the 24-1/24-2 server events,
 * then requests 24-1. Php_24_1 stores the current destiny id and star total and fills the panels,
 * reading names, costs and bonuses from the local sg_destiny table. A middle click checks stars
 * and copper, then runs the Effects coroutine, which sends 24-2 partway through. Php_24_2 applies
 * the new bonuses and purse and requests 24-1 again, so the screen refreshes from the server.
 * Destroy must run to drop the event subscriptions and the textures loaded under "Destiny".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class M_Destiny : ModelBase
{
	public V_Destiny Viewer;
	public C_Destiny Controler;
	/// <summary>
	/// Current destiny row id from the 24-1 response; it selects the sg_destiny rows and the edge
	/// and upgrade-label branches.
	/// </summary>
	private int id;
	private int totalStars;
	private JSONNode info;
	/// <summary>
	/// Stays 0 until the first 24-1 response has filled the bottom panel; later bonus updates come
	/// only from 24-2.
	/// </summary>
	private int firstTimeCome = 0;
	/// <summary>
	/// Name shown on the left overlay during Effects, taken from the row after the next destiny.
	/// </summary>
	private string leftName = string.Empty;
	/// <summary>
	/// Kept as text from the database and parsed on each click, so a 24-1 response must have been
	/// handled first.
	/// </summary>
	private string needStar;
	private int avaliableStar;
	/// <summary>
	/// 0 until Effects first activates AnimateT; after that the animator is rebound instead.
	/// </summary>
	private int count = 0;
	/// <summary>
	/// Gate for leftName: setMiddleInfo loads it only at 0 and raises it to 1, and Effects lowers
	/// it back after using it, so the next refresh reloads it.
	/// </summary>
	private int nameChangeCount = 0;
	/// <summary>
	/// Advanced once per Effects run to pick colorType.
	/// </summary>
	private int colorCount = 1;
	private int colorType = 2;
	private double totalCopper;
	private int neededCopper;
	private int comeCount = 0;
	private static Dictionary<string,int> hl;


	public M_Destiny ()
	{

	}
	/// <summary>
	/// The event subscriptions must be in place before destinyInit, so the first 24-1 response has
	/// a handler.
	/// </summary>
	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_ReturnBtn_click", new EventData(this, null)));
		Viewer.DestinyMiddleClick.onClick.Add(new EventDelegate(this,"on_DestinyMiddle_click", new EventData(this, null)));

		EventCenter.instance().asyn_add(this,"Php_24_1");
		EventCenter.instance().asyn_add(this,"Php_24_1_error");
		EventCenter.instance().asyn_add(this,"Php_24_2");
		EventCenter.instance().asyn_add(this,"Php_24_2_error");

		destinyInit ();


	}
	/// <summary>
	/// Undoes every subscription made in init.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance ().remove (this, "Php_24_1");
		EventCenter.instance ().remove (this, "Php_24_1_error");
		EventCenter.instance ().remove (this, "Php_24_2");
		EventCenter.instance ().remove (this, "Php_24_2_error");
		SceneConfig.instance ().ReleaseTexture ("Destiny");
	}

	/// <summary>
	/// Plays the upgrade animation. Static slots are hidden while the overlay copies move, then
	/// shown again, and resetShowDestinyView puts the overlays back and re-enables the middle
	/// collider.
	/// </summary>
	private IEnumerator Effects()
	{
		// The first run only shows the animated object; later runs restart its animator with
		// Rebind.
		if (count == 0)
		{
			Viewer.AnimateT.active = true;
			count += 1;
		}
		else
		{
			Viewer.Anima.Rebind ();
		}
		
		yield return new WaitForSeconds (0.2f);
		(Viewer.StarT.GetComponent ("TweenTransform") as TweenTransform).enabled = true;
		yield return new WaitForSeconds(0.4f);
		Viewer.StarT.active = false;
		(Viewer.StarT.GetComponent ("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.StarT.GetComponent ("TweenTransform") as TweenTransform).ResetToBeginning ();
		// Returns the star to its start point so the next run's tween begins from the same place.
		Viewer.StarT.localPosition = new Vector3 (-175f, 360f, 0);
		Viewer.StarT.active = true;
		yield return new WaitForSeconds(0.1f);
		// Destiny 1 has no previous slot, so its left overlay stays hidden.
		if (id != 1) 
		{
			Viewer.LeftDestinyT.active = true;
		}
		Viewer.MiddleDestinyT.active = true;
		Viewer.Text.transform.active = true;
		Viewer.RightDestinyT.active = true;
		yield return new WaitForSeconds(0.1f);

		Viewer.DestinyLeft.active = false;
		Viewer.DestinyMiddle.active = false;
		Viewer.PikapikaT.active = false;
		Viewer.DestinyRight.active = false;
		// The upgrade request goes out here, mid-animation. Its response refreshes the labels
		// asynchronously while the rest of the sequence runs.
		destinyActive ();
		yield return new WaitForSeconds(0.5f);
		Viewer.LeftDestinyT.active = false;
		// Starting at colorCount 1, successive runs give 1%3+1 = 2, then 3, then 1, then 2 again.
		colorType = colorCount % 3 + 1;
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType.ToString();
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).color = new Color(1f,1f,1f,1f);
		colorCount += 1;
		yield return new WaitForSeconds(0.2f);
		Viewer.MiddleDestinyName.transform.active = false;
		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = true;
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).enabled = true;
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = true;
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).enabled = true;
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1f,1f);
		Viewer.LeftDestinyName.text = leftName;
		yield return new WaitForSeconds(0.3f);
		Viewer.LeftDestinyT.active = true;
		// Lets the next setMiddleInfo reload leftName.
		nameChangeCount--;
		(Viewer.DestinyLeft.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType.ToString();
		Viewer.DestinyLeft.active = true;
		Viewer.DestinyMiddle.active = true;
		Viewer.PikapikaT.active = true;
		Viewer.DestinyRight.active = true;
		Viewer.LeftDestinyT.active = false;

		Viewer.Text.transform.active = false;
		Viewer.MiddleDestinyT.active = false;
		Viewer.RightDestinyT.active = false;

		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning ();
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning ();
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning ();
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).ResetToBeginning();
		resetShowDestinyView ();
	}

	public void on_ReturnBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
	}

	/// <summary>
	/// Disables the button first so repeated clicks cannot start overlapping coroutines. Each
	/// refusal re-enables it; on success it stays off until Effects ends.
	/// </summary>
	public void on_DestinyMiddle_click(EventData e)
	{
		(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		// Example: with 12 stars available and "15" needed, tip 10101 is shown and nothing is
		// sent.
		if (avaliableStar < int.Parse(needStar)) 
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10101));
			(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		else if (totalCopper < neededCopper)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10102));
			(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		else 
		{
			StartCoroutine (Effects ());
		}
	}

	/// <summary>
	/// Requests code 24-1 with empty data. init subscribes Php_24_1 and Php_24_1_error to the
	/// events of that name.
	/// </summary>
	private void destinyInit()
	{
		JSONNode data = new JSONClass ();
		data ["code"] = "24-1";
		data ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (data, true);
	}
	/// <summary>
	/// Requests code 24-2 with empty data; Php_24_2 handles the reply.
	/// </summary>
	private void destinyActive()
	{
		JSONNode data = new JSONClass ();
		data ["code"] = "24-2";
		data ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (data, true);
	}

	/// <summary>
	/// id must be set before setMiddleInfo queries with it, and totalStars before setTopInfo copies
	/// it.
	/// </summary>
	public void Php_24_1(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		id = content["destiny_id"].AsInt;
		totalStars = content["destinystars"].AsInt;
		setMiddleInfo ();
		setTopInfo ();
		if (firstTimeCome == 0) {
			JSONNode plus = content ["buffdata"];
			setBottomInfo (plus); 
			firstTimeCome++;
		}

		Hero hero = _root.heroService.RoleHeroInfo;
		// Loaded under the "Destiny" group that Destroy releases.
		Viewer.PlayerPic.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/" + HeroIconUtil.getQuanjiangPicBySelf(hero,_root), "Destiny");
		Viewer.PlayerPic.MakePixelPerfect();
	}

	public void Php_24_1_error(EventData e)
	{

	}

	public void Php_24_2(EventData e)
	{
		JSONNode content = (e.Data as JSONNode) ["content"];
		JSONNode content1 = content ["buffdata"];
		_root.heroService.updateHeroList (content);
		setBottomInfo (content1);
		_root.RefreshPurse (((e.Data as JSONNode) ["content"])["purse"]);
		// Requests 24-1 again so the id, star total and middle panel reflect the upgrade.
		destinyInit ();
	}

	public void Php_24_2_error(EventData e)
	{

	}


	/// <summary>
	/// Reads the cached user info. totalCopper comes from it as a double for the click check.
	/// </summary>
	public void setTopInfo()
	{
		JSONNode data = _root.UserInfo;
		Viewer.Level.text = data ["level"];
		Viewer.Name.text = data ["nickname"];
		Viewer.VipLevel.text = "VIP" + data ["vip"];
		totalCopper = data ["copper"].AsDouble;
		Viewer.Copper.text = data ["copper"];
		Viewer.Coin.text = data ["gold"];
		avaliableStar = totalStars;
		Viewer.FbStarNum.text = "X" + avaliableStar.ToString();
	}

	/// <summary>
	/// Looks up the current row for cost, stars and bonuses, then the previous and next rows for
	/// the side names. A side whose id is "0" is hidden.
	/// </summary>
	public void setMiddleInfo()
	{
		string sql;
		SQLiteQuery qr = null;
		sql = "SELECT * FROM sg_destiny where id=" 
			+ id;
		qr = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		
		while(qr.Step())
		{
			info = qr.GetOneData();
			neededCopper = info["copper"].AsInt;
			Viewer.NeededCopper.text = info["copper"];
			needStar = info ["stars"];
			Viewer.NeededStar.text = _root.getLanguageByCode(10103) + needStar;
			Viewer.DestinyMiddleName.text = info["name"];
			// The centre labels are overwritten only while they still show placeholder text 10104,
			// which is normally just the first load. After that resetShowDestinyView copies them
			// from DestinyMiddleName.
			if(Viewer.MiddleDestinyName.text.Equals(_root.getLanguageByCode(10104)))
			{
				Viewer.MiddleDestinyName.text = info["name"];
				Viewer.Text.text = info["name"];
			}
			string data = info["abilitydata"];
			// abilitydata holds "type|value" pairs separated by commas.
			string[] plusList = data.Split (',');
			int count = plusList.Length;
			int plus = 0;
			// One bonus fills label slot 0. Two bonuses show the other layout and are offset by 1,
			// so "1|50,6|300" writes "+50" to PlusNums[1] and "+3" (300/100, integer division) to
			// PlusNums[2].
			if (count == 1)
			{
				plus = 0;
				Viewer.plus[0].active = true;
				Viewer.plus[1].active = false;
			}
			else if (count == 2)
			{
				plus = 1;
				Viewer.plus[0].active = false;
				Viewer.plus[1].active = true;
			}
			// Types 6, 7 and 8 are divided by 100; types 1, 4, 5 and 9 are shown raw; any other
			// type leaves its labels unchanged.
			for (int i = 0; i < count; i++) 
			{
				string[] plusNum = plusList [i].Split ('|');
				int typeNup = int.Parse (plusNum [0]);
				switch (typeNup) 
				{
				case 1:
					Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
					Viewer.PlusNums [i + plus].text = "+" + plusNum [1];
					break;
				case 4:
					Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
					Viewer.PlusNums [i + plus].text = "+" + plusNum [1];
					break;
				case 5:
					Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
					Viewer.PlusNums [i + plus].text = "+" + plusNum [1];
					break;
				case 6:
					{
						Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
						int nums =  int.Parse (plusNum [1]) /100;
						Viewer.PlusNums [i + plus].text = "+" + nums.ToString (); 
					}
					break;
				case 7:
					{
						Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
						int nums =  int.Parse (plusNum [1]) /100;
						Viewer.PlusNums [i + plus].text = "+" + nums.ToString (); 
					}
					break;
				case 8:
					{
						Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
						int nums = int.Parse (plusNum [1]) /100;
						Viewer.PlusNums [i + plus].text = "+" + nums.ToString (); 
					}
					break;
				case 9:
					Viewer.PlusTypes [i + plus].text = setPlusType (plusNum [0]);
					Viewer.PlusNums [i + plus].text = "+" + plusNum [1];
					break;
				default:
					break;
				}
			}
		}
		qr.Release();
		
		// info still holds the current row here; the prev and next queries below replace it.
		string prevId = info["prev_destiny_id"];
		string nextId = info["next_destiny_id"];

		if(prevId != "0")
		{
			sql = "SELECT * FROM sg_destiny where id=" 
				+ prevId;
			qr = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			
			while(qr.Step())
			{
				info = qr.GetOneData();
				Viewer.DestinyLeftName.text = info["name"];
				if(Viewer.LeftDestinyName.text.Equals(_root.getLanguageByCode(10104)))
				{
					Viewer.LeftDestinyName.text = info["name"];
				}
			}
			qr.Release();
		}
		else
		{
			Viewer.DestinyLeft.active = false;
		}

		if (nextId != "0") 
		{
			sql = "SELECT * FROM sg_destiny where id=" 
				+ nextId;
			qr = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			
			while(qr.Step())
			{
				info = qr.GetOneData();
				Viewer.DestinyRightName.text = info["name"];
				if (Viewer.RightDestinyName.text.Equals(_root.getLanguageByCode(10104)))
				{
					Viewer.RightDestinyName.text = info["name"];
				}
			}
			qr.Release();
			// Reads the row after the next destiny, e.g. id 5 with next 6 reads row 7, for
			// leftName.
			sql = "SELECT * FROM sg_destiny where id=" 
				+ (int.Parse (nextId) + 1);
			qr = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			while (qr.Step())
			{
				info = qr.GetOneData();
				if(nameChangeCount == 0)
				{
					leftName = info["name"];
					nameChangeCount++;
				}
			}
			qr.Release();
		}
		else
		{
			Viewer.DestinyRight.active = false;
		}

		comeCount++;

		// LeftDestinyT is hidden for every id except 240, and RightDestinyT only for 240.
		if (id == 1) 
		{
			Viewer.LeftDestinyT.active = false;
		} 
		else if (id == 240) 
		{
			Viewer.RightDestinyT.active = false;
		}
		else 
		{
			Viewer.LeftDestinyT.active = false;
		}
		// Shows the countdown to the next upgrade stage: id 70 shows 78-70 = 8 on label 0, and id
		// 100 shows 205-100 = 105 on label 1. Above 204 both are hidden.
		if (id <= 77) 
		{
			Viewer.DestinyUpgrade [0].active = true;
			Viewer.DestinyUpgrade [1].active = false;
			Viewer.NeededDestinyNum [0].text = (78 - id).ToString ();
		} 
		else if (id <= 204) 
		{
			Viewer.DestinyUpgrade [0].active = false;
			Viewer.DestinyUpgrade [1].active = true;
			Viewer.NeededDestinyNum [1].text = (205 - id).ToString ();
		}
		else
		{
			Viewer.DestinyUpgrade [0].active = false;
			Viewer.DestinyUpgrade [1].active = false;
		}
	}

	/// <summary>
	/// Each entry is a [type, value] pair, mapped with the same type codes as setMiddleInfo.
	/// Entries of unknown type are ignored.
	/// </summary>
	public void setBottomInfo(JSONNode plus)
	{
		int count = plus.Count;
		for (int i=0;i< count;i++) 
		{
			JSONNode data = plus [i];
			int kind = data [0].AsInt;
			switch (kind) 
			{
			case 1:
				Viewer.Life.text = "+" + data [1];
				break;
			case 4:
				Viewer.PhysicalArmor.text = "+" + data [1];
				break;
			case 5:
				Viewer.MagicArmor.text = "+" + data [1];
				break;
			case 6:
				{
					// Example: [6, 1250] gives 1250/100 = 12, shown as "+12".
					int num = data [1].AsInt/100;
					Viewer.Tongshuai.text = "+" + num.ToString ();
				}
				break;
			case 7:
				{
					int num = data [1].AsInt/100;
					Viewer.Wuli.text = "+" + num.ToString ();
				}
				break;
			case 8:
				{
					int num = data [1].AsInt/100;
					Viewer.Zhili.text = "+" + num.ToString ();
				}
				break;
			case 9:
				Viewer.Attack.text = "+" + data [1];
				break;
			default:
					
				break;
			}
		}
	}
	/// <summary>
	/// Maps a bonus type code to its localized name, texts 10105 to 10111. Unknown codes give null.
	/// </summary>
	private string setPlusType(string num)
	{
		string kind = null;
		switch (num) 
		{
		case "1":
			kind = _root.getLanguageByCode(10105);
			break;
		case "4":
			kind = _root.getLanguageByCode(10106);
			break;
		case "5":
			kind = _root.getLanguageByCode(10107);
			break;
		case "6":
			kind = _root.getLanguageByCode(10108);
			break;
		case "7":
			kind = _root.getLanguageByCode(10109);
			break;
		case "8":
			kind = _root.getLanguageByCode(10110);
			break;
		case "9":
			kind = _root.getLanguageByCode(10111);
			break;
		default:
			break;
		}
		return kind;
	}

	/// <summary>
	/// Moves each overlay back onto its static slot, restores names, sizes and tints, and stops the
	/// tweens. The left sprite takes the colorType chosen in the last Effects. Re-enabling the
	/// middle collider ends the click lock set in on_DestinyMiddle_click.
	/// </summary>
	public void resetShowDestinyView()
	{
		Viewer.LeftDestinyT.position = Viewer.DestinyLeft.position;
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType.ToString ();
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).color = new Color(1f,1f,1f,1f);
		Viewer.MiddleDestinyName.transform.active = true;
		Viewer.LeftDestinyName.fontSize = 24;
		Viewer.LeftDestinyName.text = Viewer.DestinyLeftName.text;

		Viewer.MiddleDestinyT.position = Viewer.DestinyMiddle.position;
		Viewer.MiddleDestinyT.localScale = new Vector3 (1f,1f,1f);
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1f,1f);
		Viewer.MiddleDestinyName.fontSize = 30;
		Viewer.MiddleDestinyName.text = Viewer.DestinyMiddleName.text;
		Viewer.Text.text = Viewer.DestinyMiddleName.text;
		Viewer.Text.transform.position = Viewer.DestinyMiddleName.transform.position;
		Viewer.Text.transform.localScale = new Vector3 (1f, 1f, 1f);

		Viewer.RightDestinyT.position = Viewer.DestinyRight.position;
		(Viewer.RightDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1f,1f);
		Viewer.RightDestinyName.fontSize = 24;
		Viewer.RightDestinyName.text = Viewer.DestinyRightName.text;

		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).enabled = false;
		(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
	}
}
