/*
 * A lazily created singleton that holds scene-wide references and services used by controllers. It
 * loads resources and tracks which owners use each texture, keeps a counted loading overlay and
 * stacked tip popups, and runs SQLite lookups that gate feature unlocks, queue a new-system popup
 * and build the tutorial guide. The Transform fields and _root are assigned from outside and must
 * be set before the methods that use them. Audio flags and the local data version are kept in
 * PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class SceneConfig {

	public static SceneConfig ins;

	public Transform Model;
	public Transform NGUIRoot;
	public Transform LoadingMc;
	public Transform DownloadingMc;
	public Transform SystemTipsMc;
	public MainCore _root;
	public float fightSpeed;

	/// <summary>
	/// Stack of panel depths for tip popups; 20 is the base and each shown popup pushes one more.
	/// </summary>
	private ArrayList systemTipsDepths;

	public SceneConfig () {
		loadingQueue = new List<int>();
		fightSpeed = 1;

		// The settings are stored as floats: only exactly 1 counts as on, and a missing key
		// defaults to 1.
		PlayMusic = PlayerPrefs.GetFloat("BgSound" ,1) == 1 ? true : false;
		PlaySoundEffect = PlayerPrefs.GetFloat("Sound" ,1) == 1 ? true : false;

		systemTipsDepths = new ArrayList();
		systemTipsDepths.Add(20);
	}

	public bool PlayMusic { get; set; }
	public bool PlaySoundEffect { get; set; }

	#region audio

	public AudioSource MainAudio;
	public AudioClip ButtonClickAudio;

	#endregion

	#region new system
	private JSONNode newSystemNode;
	#endregion

	#region guide
	private C_Guide guide;
	#endregion

	/// <summary>
	/// Maps a resource path to its loaded asset, while tagList maps the same path to the owner
	/// names that requested it.
	/// </summary>
	private Dictionary<string, UnityEngine.Object> textureObjList = new Dictionary<string, UnityEngine.Object>();
	private Dictionary<string, List<string>> tagList = new Dictionary<string, List<string>>();

	//单件实例管理器
	public static SceneConfig instance() {
		if (ins == null)
		{
			ins = new SceneConfig();
		}
		return ins;
	}
	
	public virtual GameObject Load(string _Name) {
		GameObject r_Object = Resources.Load(_Name) as GameObject;

		// A missing resource yields a fixed fallback prefab instead of null, so callers such as
		// BuildView still get an object to instantiate.
		if (r_Object == null)
		{
			r_Object = Resources.Load("Fx/dajizhong") as GameObject;
		}

		return r_Object;
	}

	public virtual Texture2D LoadTexture(string _Name, string _model) {
		Texture2D _texture = Resources.Load<Texture2D>(_Name);

		add_pool (_Name, _model, _texture);

		return _texture;
	}

	public virtual Sprite LoadSprite(string _Name, string _model) {
		UnityEngine.Object _obj = Resources.Load<UnityEngine.Object>(_Name);

		add_pool (_Name, _model, _obj);

		// The asset is loaded twice: as a generic Object for the pool and as a Sprite for the
		// caller.
		return Resources.Load<Sprite>(_Name);
	}

	private void add_pool(string _Name, string _model,  UnityEngine.Object _obj) {
		List<string> list;

		// The first request for a path creates its owner list; later owners are appended only if
		// not yet listed, so repeat loads by one owner count once.
		if (!tagList.ContainsKey (_Name)) {
			list = new List<string> ();
			list.Add (_model);
			tagList [_Name] = list;
			textureObjList [_Name] = _obj;
		} else {
			list = tagList [_Name];
			if (!list.Contains (_model)) {
				list.Add (_model);
				textureObjList [_Name] = _obj;
				tagList [_Name] = list;
			}
		}
	}

	public void ReleaseTexture(string _model) {
		int listCount = tagList.Count;
		List<string> list;
		// Removes the owner from every path; a path left with no owners has its asset unloaded and
		// dropped from textureObjList, e.g. loaded by "A" and "B", releasing "A" keeps it and
		// releasing "B" unloads it. The path key stays in tagList.
		foreach (KeyValuePair<string, List<string>> kv in tagList) {
			list = kv.Value;
			if (list.Contains (_model)) {
				list.Remove(_model);
			}

			if (list.Count == 0) {
				string key = kv.Key;
				if (textureObjList.ContainsKey (key)) {
					Resources.UnloadAsset (textureObjList [key]);
					textureObjList.Remove (key);
				}
			}
		}


	}

	public virtual AudioClip LoadAudioClip(string _Name)
	{
		return Resources.Load(_Name) as AudioClip;
	}
	
	public virtual GameObject BuildScriptObject(System.Type _ModelType) {
		GameObject _NewGo = new GameObject(_ModelType.FullName);
		_NewGo.AddComponent(_ModelType);
		_NewGo.transform.parent = Model;
		return _NewGo;
	}

	#region loading

	private Loading loadingObj;
	private Downloading downloadingObj;
	private List<int> loadingQueue;

	public virtual void show_loading(bool isShow = true) {
		// An entry is pushed even when isShow is false, so every call needs a matching
		// hide_loading before the overlay hides.
		loadingQueue.Add(0);
		if (isShow){
			if(loadingObj == null)
			{
				Transform loadingMc = (Transform)GameObject.Instantiate(LoadingMc);
				loadingMc.parent = NGUIRoot;
				loadingMc.localScale = Vector3.one;
				loadingMc.localPosition = Vector3.zero;
				loadingObj = loadingMc.GetComponent<Loading>();
			}else{
				// An existing overlay is re-shown only for the first outstanding request; with a
				// count of 2 it is left as it is.
				if(loadingQueue.Count <= 1)
					loadingObj.show_loading();
			}
		}
	}
	
	public virtual void hide_loading() {
		// Removes one entry; the overlay hides only when the count reaches zero.
		loadingQueue.Remove(0);
		if (loadingQueue.Count == 0) {
			if (loadingObj != null) {
				loadingObj.hide_loading();
			}
		}
	}
	
	public virtual void show_downloading(WWW www) {
		// Only the first call creates and starts the download display; while the object exists,
		// later calls do nothing.
		if(downloadingObj == null)
		{
			Transform downloadingMc = (Transform)GameObject.Instantiate(DownloadingMc);
			downloadingMc.parent = NGUIRoot;
			downloadingMc.localScale = Vector3.one;
			downloadingMc.localPosition = Vector3.zero;
			downloadingObj = downloadingMc.GetComponent<Downloading>();
			downloadingObj.showLoading(www);
		}
	}
	
	public virtual void hide_downloading() {
		if (downloadingObj != null) {
			downloadingObj.hideLoading();
		}
	}

	public void cleanLoadingQueue() {
		// Drops all pending requests without hiding the overlay.
		loadingQueue.Clear();
	}
	#endregion

	#region audio
	public void PlayMainAudio() {
		if(PlayMusic)
			MainAudio.Play();
		}

	public void StopMainAudio() {
		MainAudio.Stop();
	}
	#endregion

	#region systemTips
	public void show_systemTips(string tips) {
		// The popup takes the top depth, then depth+1 is pushed so the next one draws above it:
		// the first tip gets 20, the second 21.
		int depth = (int)systemTipsDepths[systemTipsDepths.Count -1];

		Transform stip = (Transform)GameObject.Instantiate(SystemTipsMc);
		stip.parent = NGUIRoot;
		stip.localPosition = new Vector3(0,0,0);
		stip.localScale = new Vector3(1f,1f,1f);
		SystemTips script = stip.GetComponent("SystemTips") as SystemTips;
		script.panel.depth = depth;
		script.panel.Refresh();

		systemTipsDepths.Add(depth+1);
		
		script.SetText(tips);
		// When the fade tween finishes, onPopupFinished pops one depth.
		EventDelegate.Add(script.tween.onFinished, onPopupFinished);
	}
	#endregion

	#region hero property change
	public void show_heropropertychange(string tips) {
		_root.show_heropropertychange(tips);
	}
	#endregion

	public void onPopupFinished() {
		// Removes index 1, the entry just above the base 20, so the base is always kept and the
		// stack shrinks by one.
		systemTipsDepths.RemoveAt(1);
	}

	public bool checkSystemOpen(SystemType system_id, bool showTips = true) {
		bool result = false;

		// Reads the sg_switch row for this system; without a row the result stays false and no tip
		// is shown.
		string query_str = "SELECT * FROM sg_switch WHERE id = " + (int)system_id;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, query_str);
		if(query.Step()) {
			int needlevel = query.GetInteger("needlevel");
			int userlevel = _root.UserInfo["level"].AsInt;
			if(userlevel >= needlevel)
			{
				result = true;
			}
			else
			{
				if(showTips)
				{
					// "xx" in the unlock text is replaced by the required level, e.g. needlevel 15
					// gives "15".
					string unlockneed = query.GetString("unlockneed").Replace("xx",needlevel.ToString());
					
					show_systemTips(unlockneed);
				}
			}
		}
		query.Release();
		query = null;

		return result;
	}

	

	public void checkNewSystem(int nowlevel, int lastlevel) {
		newSystemNode = null;
		int needlevel, show;
		// Rows are scanned from the highest needlevel down. When one level-up crosses several
		// thresholds, the highest row with show 1 is kept, e.g. going from 9 to 12 with systems at
		// 10 and 12 picks 12. The reset above clears the node when nothing is crossed.
		string query_str = "SELECT * FROM sg_switch ORDER BY needlevel DESC";
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, query_str);
		while(query.Step())
		{
			needlevel = query.GetInteger("needlevel");
			show = query.GetInteger("show");
			if(nowlevel >= needlevel && lastlevel < needlevel && show == 1)
			{
				newSystemNode = query.GetOneData();
				break;
			}
		}
		query.Release();
		query = null;
	}

	public void checkShowNewSystem() {
		// The popup waits while a "C_Battle" model is registered, and the node is cleared once
		// shown so it appears once.
		if(newSystemNode != null && _root.MVCManagerInc.get_model("C_Battle") == null)
		{
			C_NewSystem controler = new C_NewSystem();
			_root.MVCManagerInc.add_control("C_NewSystem", controler);
			controler.Modeler.setInfo(newSystemNode);
			newSystemNode = null;
		}
	}

	public bool checkNew() {
		return newSystemNode != null;
	}

	public void checkGuide(SystemType id) {
		// When the config flag "IsReview" is set, guides are skipped entirely.
		var is_formal = instance()._root.Config["IsReview"].AsBool;
		
		if (is_formal) {
			return;
		}

		string sqlstr = "SELECT * FROM sg_guide WHERE mainid = " + (int)id;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sqlstr);
		
		if (query.Step()) {
			// The guide controller is built once and reused, and the rows after the matched id are
			// collected as nodes before setInfo runs.
			int currGuideID = query.GetInteger("id");
			if (guide == null) {
				guide = new C_Guide();
				guide.Build();
			}
			setGuideList(currGuideID+1);
			guide.Modeler.setInfo(query.GetOneData());
		}
		
		query.Release();
		query = null;
	}

	public void closeGuide() {
		if (guide != null) {
			guide.Destroy();
			guide = null;
		}
	}
	
	private void setGuideList(int guideid) {
		string sqlstr = "SELECT * FROM sg_guide WHERE id = " + guideid;
		int endtag;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sqlstr);
		// Recursion walks consecutive ids and adds each row as a node. It stops after a row with
		// endtag 2 or at a missing id, e.g. matched row 4 adds rows 5, 6 and 7 when 7 has endtag
		// 2.
		if (query.Step()) {
			endtag = query.GetInteger("endtag");
			guide.Modeler.setNodeList(query.GetOneData());
			if (endtag == 2) {
				query.Release();
				return;
			}
			setGuideList(guideid+1);
		}
		query.Release();
		query = null;
	}

	public int getDataVersion() {
		int ver = 0;
		// The first run seeds the stored version from config "DataVersion"; after that the stored
		// value is used until setDataVersion changes it.
		if (PlayerPrefs.HasKey("LocalDataVersion")) {
			ver = PlayerPrefs.GetInt("LocalDataVersion");
		} else {
			ver = instance()._root.Config["DataVersion"].AsInt;
			PlayerPrefs.SetInt("LocalDataVersion", ver);
			PlayerPrefs.Save();
		}
		return ver;
	}

	public void setDataVersion(int ver) {
		PlayerPrefs.SetInt("LocalDataVersion", ver);
		PlayerPrefs.Save();
	}
}
