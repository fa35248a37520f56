/*
 * Fills one move entry row from server JSON: level, text, a player icon chosen by gender, and the
 * creation time in local time. Clicking the icon raises CheckInfo with the stored user id, but
 * only when that id is positive, so setInfo must run first to set user_id.
 */
using System;
using UnityEngine;
using SimpleJSON;
	public class M_MoveItem : ModelBase {
		public V_MoveItem Viewer;
		public C_MoveItem Controler;
		public double _time;
		private string user_id;
		public M_MoveItem() {
		}
		public void init()
		{
			Viewer.iconBtn.onClick.Add (new EventDelegate (this, "on_iconBtn_click", new EventData (this)));
		}
		public void on_iconBtn_click(EventData e)
		{
			if (int.Parse(user_id) > 0)
			{
				EventCenter.instance().asyn_send(this,"CheckInfo",user_id);
			}
		}
		public void setInfo(JSONNode itemData)
		{


			UIButton iconBtn = (Viewer.iconBtn.GetComponent("UIButton") as UIButton);
			
			Viewer.level.text = ((string)itemData["userinfo"]["level"] + string.Empty);
			Viewer.label.text = ((string)itemData["content"]);
			user_id = ((string)itemData["userinfo"]["user_id"]);
			_time = itemData["createtime"].AsDouble;
			string text = (string)itemData["userinfo"]["hero_id"];
			
			Hero hero = _root.heroService.LoadSampleById(text);
			Viewer.icon.spriteName = HeroUtil.getUserIconSpriteName(itemData["userinfo"]["gender"].AsInt);
			
			iconBtn.normalSprite = HeroUtil.getUserIconSpriteName(itemData["userinfo"]["gender"].AsInt);
			// createtime is read as seconds since the Unix epoch in UTC, then converted to local
			// time.
			DateTime dateTime = new DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (Math.Round(_time*1000 / 1000)).ToLocalTime ();
			string text2 = dateTime.Hour.ToString();
			string text3 = dateTime.Minute.ToString();
			string text4 = dateTime.Second.ToString();
			// Pads hour, minute and second to two digits, so 9 becomes "09".
			if (int.Parse (text2) < 10) {
				text2 = "0" + text2;
			}
			if (int.Parse (text3) < 10) {
				text3 = "0" + text3;
			}
			if (int.Parse (text4) < 10) {
				text4 = "0" + text4;
			}

			// Language strings 10252, 10253 and 10254 follow year, month and day, then come two
			// spaces and the time.
			string str = dateTime.Year.ToString()
				+ this._root.getLanguageByCode(10252)	
					+ dateTime.Month.ToString()
					+ this._root.getLanguageByCode(10253)	
					+ dateTime.Day.ToString()
					+ this._root.getLanguageByCode(10254)	
					+ "  " 
					+ text2 
				+ ":" 
				+ text3 
				+ ":" 
				+ text4;
			
			Viewer.timeLabel.text = str.ToString();
			

		}
	}
