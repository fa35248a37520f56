/*
 * Drives a Session through the core: which controller models and views exist after menu clicks,
 * how EventCenter delivers named events at once or on the next frame, and how clicks and socket
 * answers reach models and error tips.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The MVC and event core and the network path, as the program uses them.
public class CoreTests
{
	[Fact]
	public void A_screen_key_builds_its_controllers_and_the_next_key_deletes_or_hides_the_others()
	{
		using (Session s = new Session().LogIn())
		{
			s.Click("V_GameMenu/BagBtn");
			Assert.IsType<M_Bag>(s.Model<M_Bag>("C_Bag"));
			Assert.NotNull(s.Player.Find("V_Bag"));
			// Opening the bag removes the main-scene model, and Home then removes the bag model in
			// turn.
			Assert.Null(s.Model<M_MainScene>("C_MainScene"));
			s.Click("V_GameMenu/HomeBtn");
			Assert.Null(s.Model<M_Bag>("C_Bag"));
			s.Click("V_GameMenu/BattleArrayBtn");
			// The people-info model stays while its view is hidden, and Home shows that view again
			// beside V_MainScene.
			Assert.NotNull(s.Model<M_PeopleInfo>("C_PeopleInfo"));
			Assert.Null(s.Player.Find("V_PeopleInfo"));
			s.Click("V_GameMenu/HomeBtn");
			Assert.NotNull(s.Player.Find("V_PeopleInfo"));
			Assert.NotNull(s.Player.Find("V_MainScene"));
		}
	}

	[Fact]
	public void With_false_the_other_screens_stay_until_del_unuse_control()
	{
		using (Session s = new Session().LogIn())
		{
			MVCManager mvc = s.Core.MVCManagerInc;
			// With false the main-scene model stays until del_unuse_control removes it, and the
			// bag is kept.
			mvc.add_control_json(s.Core.MVCConfig["Bag"], false);
			Assert.NotNull(s.Model<M_MainScene>("C_MainScene"));
			mvc.del_unuse_control();
			Assert.Null(s.Model<M_MainScene>("C_MainScene"));
			Assert.NotNull(s.Model<M_Bag>("C_Bag"));
		}
	}

	class Listener : MonoBehaviour
	{
		public List<string> Got = new List<string>();
		public Listener Other;
		/// <summary>
		/// Adds Other with asyn_add during delivery, so b misses "x" and first gets the later "y".
		/// </summary>
		void Php_1_1(EventData e) { Got.Add("1_1:" + e.Data); if (Other != null) EventCenter.instance().asyn_add(Other, "Php_1_1"); }
		/// <summary>
		/// Unsubscribes itself on its first call, so a second send of Php_1_2 adds nothing more.
		/// </summary>
		void Php_1_2() { Got.Add("1_2"); EventCenter.instance().remove(this, "Php_1_2"); }
	}

	[Fact]
	public void Events_reach_handlers_by_name_including_ones_added_while_another_is_delivered()
	{
		using (Session s = new Session())
		{
			Listener a = new GameObject("a").AddComponent<Listener>(), b = new GameObject("b").AddComponent<Listener>();
			a.Other = b;
			EventCenter.instance().add(a, "Php_1_1");
			EventCenter.instance().asyn_add(a, "Php_1_2");
			EventCenter.instance().send(this, "Php_1_1", "x");
			Assert.Equal(new[] { "1_1:x" }, a.Got);
			Assert.Empty(b.Got);
			// asyn_send only queues: a still holds one entry until Engine.Frame runs the queue.
			EventCenter.instance().asyn_send(this, "Php_1_1", "y");
			Assert.Single(a.Got);
			Engine.Frame(0.02f);
			Assert.Equal(new[] { "1_1:y" }, b.Got);
			EventCenter.instance().send(this, "Php_1_2");
			EventCenter.instance().send(this, "Php_1_2");
			Assert.Single(a.Got.FindAll(g => g == "1_2"));
			Object.Destroy(b.gameObject);
			Engine.Frame(0.02f);
			EventCenter.instance().send(this, "Php_1_1", "z");
			Assert.Contains("1_1:z", a.Got);
		}
	}

	[Fact]
	public void A_click_runs_the_model_handler_with_its_event_data()
	{
		using (Session s = new Session())
		{
			s.Shows("S2 Xuchang");
			// Picking the second area and then the last-area button leads to role creation with
			// AreaId "2" in Config.
			s.Click("V_Login/Grid/AreaItem(Clone)#2/BgBtn");
			s.Click("V_Login/AreaListLastBtn[1]");
			s.Shows("V_CreatRole");
			Assert.Equal("2", (string)s.Core.Config["AreaId"]);
		}
	}

	[Fact]
	public void Socket_answers_become_events_and_a_wrong_signature_comes_back_as_an_error()
	{
		using (Session s = new Session().LogIn())
		{
			Assert.NotNull(s.Core.BagDataInc);
			// A wrong RandomKey signs the guild request badly, so the screen must show the text
			// for language code 10029.
			s.Core.Config["RandomKey"] = "wrong";
			s.Click("V_MainScene/GuildBtn");
			s.Shows(s.Core.getLanguageByCode(10029));
		}
	}

	[Fact]
	public void A_wrongly_signed_login_shows_the_login_error()
	{
		using (Session s = new Session())
		{
			// Changing the server's key before login makes the login wrongly signed, and the tips
			// panel must show the same 10029 text.
			s.Server.Key = "other";
			s.Shows("V_CommonTipsPanel/Tips");
			Assert.Contains(s.Core.getLanguageByCode(10029), s.Screen);
		}
	}
}
