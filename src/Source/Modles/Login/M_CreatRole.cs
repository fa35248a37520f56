/*
 * Drives role creation. init picks a random gender and draws a random name for it. The gender
 * buttons switch the highlighted gender and redraw the name. The create button stores the gender
 * in Config and sends the nickname for registration. A name is a random surname plus a random
 * given name, taken from lists loaded once from the local database table.
 */
using UnityEngine;
using SimpleJSON;

public class M_CreatRole : ModelBase
{
	public V_CreatRole Viewer;
	public C_CreatRole Controler;

	private int currentGender;

	private JSONArray surnameList;
	private JSONArray male_nameList;
	private JSONArray female_nameList;

	private bool isReview;

	public void init()
	{
		Viewer.RandomBtn.onClick.Add (new EventDelegate (this, "on_RandomBtn_click",new EventData(this)));
		Viewer.CreatBtn.onClick.Add (new EventDelegate (this, "on_CreatBtn_click",new EventData(this)));
		for (int i = 0; i < Viewer.GenderBtn.Length; i ++) {
			Viewer.GenderBtn[i].onClick.Add (new EventDelegate (this, "on_GenderBtn_click",new EventData(this,null,i)));
		}

		// currentGender is set to i1, and then setGender is called with the other value, so the
		// starting highlight moves from one gender to the other; either result is equally likely.
		int i1 = UnityEngine.Random.Range(0, 2);
		currentGender = i1;
		int i2;
		if (i1 == 0) {
			i2 = 1;
		}else {
			i2 = 0;
		}
		i1 = i2;
		setGender(i1);

		isReview = _root.Config ["IsReview"].AsBool;
		// In review mode every gender highlight object is hidden, and setGender skips its visual
		// swap.
		if (isReview) {
			Viewer.GenderShowObjs[0].SetActive(false);
			Viewer.GenderShowObjs[1].SetActive(false);
			Viewer.GenderSelectObjs[0].SetActive(false);
			Viewer.GenderSelectObjs[1].SetActive(false);
		}
	}

	public void on_CreatBtn_click(EventData e)
	{
		if (Viewer.NickName.value == string.Empty) {
			_root.log(_root.getLanguageByCode(10268));
			return;
		}
		_root.Config ["Gender"] = currentGender.ToString();
		_root.send ("register", Viewer.NickName.value);
	}

	public void on_GenderBtn_click(EventData e)
	{
		// Clicking the current gender again returns early, so the name is not redrawn.
		int i = (int)e.Data;
		if (i == currentGender) {
			return ;
		}

		setGender (i);
	}

	void setGender(int nowselect)
	{
		if (!isReview) {
			Viewer.GenderShowObjs [currentGender].SetActive (true);
			Viewer.GenderSelectObjs [currentGender].SetActive (false);
			
			Viewer.GenderShowObjs [nowselect].SetActive (false);
			Viewer.GenderSelectObjs [nowselect].SetActive (true);
		}
		currentGender = nowselect;
		Viewer.SelectRoleObj.localPosition = new Vector3 (Viewer.GenderBtn [currentGender].transform.localPosition.x, 242, 0);
		on_RandomBtn_click (null);
	}

	public void on_RandomBtn_click(EventData e)
	{
		// The lists are loaded only on the first call and reused after that.
		if ((object)surnameList == null) {
			loadNameData();
		}
		string getname = getRandomValue(surnameList);
		
		// Gender 1 draws from the male list, and any other value draws from the female list.
		if (currentGender == 1) {
			getname += getRandomValue(male_nameList);
		} else {
			getname += getRandomValue(female_nameList);
		}

		Viewer.NickName.value = getname;
	}
	
	string getRandomValue (JSONArray datas)
	{
		int nameCount = datas.Count;
		int Index = UnityEngine.Random.Range (0, nameCount);
		string value = (string)datas[Index];
		return value;
	}

	void loadNameData()
	{
		string query =  "SELECT * FROM sg_createrolestring";
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, query);
		while (qr.Step()) {	
			string code = qr.GetString("id");
			if (code == "surname") {
				surnameList = JSON.Parse(qr.GetString("value")) as JSONArray;
			}
			else if (code == "male_name") {
				male_nameList = JSON.Parse(qr.GetString("value")) as JSONArray;
			}
			else if (code == "female_name") {
				female_nameList = JSON.Parse(qr.GetString("value")) as JSONArray;
			}
		}
		qr.Release();
	}
}
