// Stand-in for the Unity player: builds the main scene's objects, runs frames, and takes commands (show, click, type, wait, open, push, drag, quit).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Player
{
	public MainCore Core;
	public Transform NGUIRoot;

	// Builds the objects of the main scene, wired as the scene wires them, then wakes them.
	public Player()
	{
		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);
		GameObject db = new GameObject("ConnDB");
		db.transform.parent = scene.transform;
		ConnDB conn = db.AddComponent<ConnDB>();
		GameObject net = new GameObject("NetProxy");
		net.transform.parent = scene.transform;
		NetProxy proxy = net.AddComponent<NetProxy>();
		proxy.SockProxy = net.AddComponent<AsynchronousSocketClient>();
		GameObject ui = new GameObject("UI Root");
		ui.transform.parent = scene.transform;
		ui.AddComponent<UIRoot>();
		new GameObject("Camera", typeof(Camera)).transform.parent = ui.transform;
		GameObject model = new GameObject("Model");
		model.transform.parent = scene.transform;
		GameObject notices = new GameObject("NoticePanel");
		notices.transform.parent = ui.transform;
		GameObject main = new GameObject("MainCore");
		main.transform.parent = scene.transform;
		Core = main.AddComponent<MainCore>();
		Core.ConnDBInc = conn;
		Core.NetProxyInc = proxy;
		proxy._root = Core;
		Core.Model = model.transform;
		Core.NGUIRoot = NGUIRoot = ui.transform;
		Core.LoadingMc = Prefab("Loading");
		Core.DownloadingMc = Prefab("Downloading");
		Core.SystemTipsMc = Prefab("SystemTips");
		Core.NoticeMC = Prefab("Notice");
		Core.NoticePanel = notices.transform;
		Core.Audio = main.AddComponent<AudioSource>();
		Core.ButtonClickAudio = Resources.Load<AudioClip>("Sound/Click");
		scene.SetActive(true);
		// Prefab values that no code sets: the guild copy's captain room.
		Engine.Prefabs["CopyPoint_Captain"] = go => go.AddComponent<V_GuildCopyPoint>().IsCaptain = true;
		// The refine screen's four kinds: heroes, equipment, treasures, fashion.
		Engine.Prefabs["V_Refine"] = go => { V_Refine v = go.GetComponent<V_Refine>(); v.TypeAddBtns = Keep(v.TypeAddBtns, 4); v.TypeLabels = Keep(v.TypeLabels, 4); };
		// The pet screen: eight slots named by index (the pet on centre), each with an add and a detail button; twelve attribute labels.
		Engine.Prefabs["V_PetMain"] = go =>
		{
			V_PetMain v = go.GetComponent<V_PetMain>();
			v.AddPets = Grow(v.AddPets, 16, "AddPets");
			v.PlusTypeAndValues = Grow(v.PlusTypeAndValues, 12, "PlusTypeAndValues");
			for (int i = 0; i < 8; i++) v.Positions[i].name = i.ToString();
		};
		// The PK bracket of a group: eight players, two semifinalists and the group's winner.
		Engine.Prefabs["V_PKDetail"] = go =>
		{
			V_PKDetail v = go.GetComponent<V_PKDetail>();
			v.PlayersName = Grow(v.PlayersName, 11, "PlayersName");
			v.PlayersHead = Grow(v.PlayersHead, 11, "PlayersHead");
		};
		// The cross-server bracket of a group: the same eleven players.
		Engine.Prefabs["V_CrossServerFight"] = go =>
		{
			V_CrossServerFight v = go.GetComponent<V_CrossServerFight>();
			v.PlayersName = Grow(v.PlayersName, 11, "PlayersName");
			v.PlayersLevel = Grow(v.PlayersLevel, 11, "PlayersLevel");
			v.PlayersHead = Grow(v.PlayersHead, 11, "PlayersHead");
		};
		// The squad: six equipment slots (weapon, armour, helmet, necklace, then horse and book) and eight soul slots, each knowing its place.
		Engine.Prefabs["V_Squad"] = go =>
		{
			V_Squad v = go.GetComponent<V_Squad>();
			v.Equips = Keep(v.Equips, 6);
			for (int i = 0; i < 6; i++) v.Equips[i].category = i < 4 ? i + 1 : 10 - i;
			v.Souls = Keep(v.Souls, 8);
			// The soul slots (by index, which sets the level that opens them) sit in FightSoulT, hidden until the squad shows
			// the souls; a slot's icon button shows with its soul, and its add button is its icon background, whose collider the slot switches.
			v.FightSoulT.gameObject.SetActive(false);
			for (int i = 0; i < 8; i++)
			{
				SoulInfo soul = v.Souls[i];
				soul.Index = i;
				soul.transform.SetParent(v.FightSoulT, false);
				soul.IconBtn.transform.SetParent(soul.SoulT, false);
				UnityEngine.Object.DestroyImmediate(soul.AddBtn.gameObject);
				soul.AddBtn = soul.IconBg.GetComponent<MVCEventTrigger>();
				soul.gameObject.SetActive(true);
			}
		};
		// A soul slot wakes when its squad shows it, inside FightSoulT.
		Engine.Prefabs["SoulInfo"] = go => go.SetActive(false);
		// A system tip stays three seconds, fades in one, and goes away when its fade ends.
		Engine.Prefabs["SystemTips"] = go =>
		{
			SystemTips tips = go.GetComponent<SystemTips>();
			tips.tween.delay = 3; tips.tween.from = 1; tips.tween.to = 0;
			tips.tween.onFinished.Add(new EventDelegate(tips, "Destroy"));
		};
		// The famous generals' list: fifteen rows of backgrounds.
		Engine.Prefabs["V_GeneralList"] = go => { V_GeneralList v = go.GetComponent<V_GeneralList>(); v.Bgs = Grow(v.Bgs, 15, "Bgs"); };
		// A single-recharge row: its reward button's collider.
		Engine.Prefabs["V_SingleRechargeItem"] = go => { V_SingleRechargeItem v = go.GetComponent<V_SingleRechargeItem>(); v.RewardBtnCollider = v.RewardBtn.GetComponent<BoxCollider>(); };
		// The treasure hall: two tabs (horses, books); its content grid centres the treasure pages.
		Engine.Prefabs["V_Treasure"] = go =>
		{
			V_Treasure v = go.GetComponent<V_Treasure>();
			v.TabBtns = Keep(v.TabBtns, 2); v.TabLabels = Keep(v.TabLabels, 2); v.TabSprites = Keep(v.TabSprites, 2);
			v.CenterOnChild = v.ContentGrid.gameObject.AddComponent<UICenterOnChild>();
		};
		// The guild copy's fight order: a row every 160, where M_GuildCopyFightSort reads each fighter's place.
		Engine.Prefabs["V_GuildCopyFightSort"] = go => go.GetComponent<V_GuildCopyFightSort>().Grid.cellHeight = 160;
		// A fighter's row is its own drag item (the row's Awake looks for it there).
		Engine.Prefabs["V_GuildCopyFightSortItem"] = go =>
		{
			V_GuildCopyFightSortItem v = go.GetComponent<V_GuildCopyFightSortItem>();
			UnityEngine.Object.DestroyImmediate(v.DragItem.gameObject);
			v.DragItem = go.GetComponent<GuildCopyFightSortDragOrDropItem>();
		};
		// The battle order: six slots that take a dropped hero (UIDragObject), each over its background; a hero is a drag item and no slot.
		Engine.Prefabs["V_LineUp"] = go =>
		{
			V_LineUp v = go.GetComponent<V_LineUp>();
			v.HeroLineupObj = Keep(v.HeroLineupObj, 6);
			foreach (Transform slot in v.HeroLineupObj)
			{
				slot.gameObject.placeholder = false;
				slot.gameObject.AddComponent<UIDragObject>();
				new GameObject("Bg").transform.SetParent(slot, false);
			}
		};
		Engine.Prefabs["LineupDrop"] = go => go.placeholder = false;
		// The guild copy invitation shows when one arrives.
		Engine.Prefabs["GuildCopyInvacationBtn"] = go => go.SetActive(false);
		// The online gift's claim sits on its enabled button.
		Engine.Prefabs["V_OnlineReward"] = go => { V_OnlineReward v = go.GetComponent<V_OnlineReward>(); v.ReceieveReward.transform.SetParent(v.BtnEnable, false); };
		// The mine war's journal rows sit in its journal window.
		Engine.Prefabs["V_Mineral"] = go => { V_Mineral v = go.GetComponent<V_Mineral>(); v.jourbalScro.SetParent(v.journal.transform, false); };
	}

	// The first n of a prefab's widget array; the rest were never in the prefab.
	static T[] Keep<T>(T[] a, int n) where T : Component
	{
		for (int i = n; i < a.Length; i++) UnityEngine.Object.DestroyImmediate(a[i].gameObject);
		Array.Resize(ref a, n);
		return a;
	}

	// A prefab's widget array longer than the placeholder's: the rest are placeholders too.
	static T[] Grow<T>(T[] a, int n, string field) where T : Component
	{
		int i = a.Length;
		Array.Resize(ref a, n);
		for (; i < n; i++)
		{
			GameObject go = new GameObject(field + "[" + i + "]") { placeholder = true };
			go.transform.SetParent(a[0].transform.parent, false);
			a[i] = go.GetComponent<T>();
		}
		return a;
	}

	static Transform Prefab(string name)
	{
		return ((GameObject)Resources.Load(name)).transform;
	}

	public void Frame(float seconds) { Engine.Frame(seconds); }

	// Runs frames of the given length until the condition holds; false if it did not within the time (real seconds).
	public bool RunUntil(Func<bool> done, float timeout = 10, float frame = 0.05f)
	{
		DateTime end = DateTime.Now.AddSeconds(timeout);
		while (!done())
		{
			if (DateTime.Now > end) return false;
			Engine.Frame(frame);
			System.Threading.Thread.Sleep(2);
		}
		return true;
	}

	// The screen: every active object under the UI root by path, with what it shows and whether it can be clicked.
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Transform t in NGUIRoot) Show(t, "", sb);
		return sb.ToString();
	}

	void Show(Transform t, string parent, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf) return;
		string path = parent + Segment(t);
		List<string> parts = new List<string>();
		UILabel label = Own<UILabel>(t);
		if (label != null && !string.IsNullOrEmpty(label.text)) parts.Add("\"" + label.text.Replace("\n", "\\n") + "\"");
		UISprite sprite = Own<UISprite>(t);
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) parts.Add("sprite=" + sprite.spriteName);
		UIInput input = Own<UIInput>(t);
		if (input != null) parts.Add("input=\"" + input.value + "\"");
		UIToggle toggle = Own<UIToggle>(t);
		if (toggle != null) parts.Add("toggle=" + toggle.value);
		UIProgressBar bar = Own<UIProgressBar>(t);
		if (bar != null) parts.Add("value=" + bar.value);
		if (Clickable(t)) parts.Add("[click]");
		if (parts.Count > 0 || parent == "") sb.Append(path).Append(parts.Count > 0 ? " " : "").Append(string.Join(" ", parts)).Append('\n');
		foreach (Transform c in t) Show(c, path + "/", sb);
	}

	static T Own<T>(Transform t) where T : Component
	{
		foreach (T c in t.GetComponents<T>()) return c;
		return null;
	}

	/// <summary>
	/// An object with no collider still counts as clickable here, though NGUI's camera would not
	/// hit it.
	/// </summary>
	static bool Clickable(Transform t)
	{
		if (Off(t)) return false;
		foreach (MVCEventTrigger c in t.GetComponents<MVCEventTrigger>()) if (c.onClick.Count > 0) return true;
		foreach (UIButton c in t.GetComponents<UIButton>()) if (c.onClick.Count > 0) return true;
		return Own<UIToggle>(t) != null;
	}

	// NGUI hits an object through its collider: one that is switched off takes no click.
	static bool Off(Transform t)
	{
		Collider c = Own<Collider>(t);
		return c != null && !c.enabled;
	}

	// A name, with #n for the n-th active sibling of the same name.
	static string Segment(Transform t)
	{
		if (t.parent == null) return t.name;
		int n = 0;
		foreach (Transform s in t.parent)
		{
			if (s == t) break;
			if (s.name == t.name && s.gameObject.activeSelf) n++;
		}
		return n == 0 ? t.name : t.name + "#" + (n + 1);
	}

	public GameObject Find(string path)
	{
		Transform t = NGUIRoot;
		foreach (string part in path.Split('/'))
		{
			Transform next = null;
			foreach (Transform c in t)
				if (c.gameObject.activeSelf && Segment(c) == part) { next = c; break; }
			if (next == null) return null;
			t = next;
		}
		return t.gameObject;
	}

	public void Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) throw new ArgumentException("nothing at " + path);
		if (Off(go.transform)) throw new ArgumentException(path + " takes no click");
		// Unlike NGUI, where only an object with a collider gets hit, this sends OnClick to any
		// object found. Only a disabled collider stops it.
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	// Types into an input (then submits it), or into the label that an input box shows.
	public void Type(string path, string text)
	{
		GameObject go = Find(path);
		UIInput input = go == null ? null : Own<UIInput>(go.transform);
		UILabel label = go == null ? null : Own<UILabel>(go.transform);
		if (input == null && label == null) throw new ArgumentException("no input at " + path);
		if (input == null) { label.text = text; return; }
		input.value = text;
		input.Submit();
	}

	// Opens a screen that nothing in the code opens (a scene binding would have).
	public void Open(string controller)
	{
		Type type = typeof(MainCore).Assembly.GetType(controller);
		if (type == null) throw new ArgumentException("no controller " + controller);
		Core.MVCManagerInc.add_control(controller, (ControlBase)Activator.CreateInstance(type));
	}

	// Drags the drag item on PATH and drops it on TARGET, carried where TARGET stands as a pointer carries it.
	public void Drag(string path, string target)
	{
		GameObject go = Find(path), to = Find(target);
		UIDragDropItem item = go == null ? null : Own<UIDragDropItem>(go.transform);
		if (item == null || to == null) throw new ArgumentException(item == null ? "nothing to drag at " + path : "nothing at " + target);
		go.SendMessage("OnDragDropStart", null, SendMessageOptions.RequireReceiver);
		go.transform.position = to.transform.position;
		go.SendMessage("OnDragDropRelease", to, SendMessageOptions.RequireReceiver);
	}

	// Two paths on one line (either may hold spaces): split at the space where both name an object on screen.
	string[] Paths(string line)
	{
		for (int i = line.IndexOf(' '); i >= 0; i = line.IndexOf(' ', i + 1))
			if (Find(line.Substring(0, i)) != null && Find(line.Substring(i + 1)) != null) return new[] { line.Substring(0, i), line.Substring(i + 1) };
		throw new ArgumentException("no two paths on screen in " + line);
	}

	// Has the server send a push (HEAD, its content as JSON) to this role, as another player or the operator would cause it.
	public void Push(string head, string json)
	{
		Core.NetProxyInc.send_to_socket("04Push" + head + " " + json);
	}

	static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--account") TGameSDK.Account = args[i + 1];
			else if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
		}
		Debug.Sink = s => Console.WriteLine("log: " + s);
		Player p = new Player();
		Queue<string> commands = new Queue<string>();
		bool eof = false;
		new System.Threading.Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lock (commands) commands.Enqueue(line);
			eof = true;
		}) { IsBackground = true }.Start();
		DateTime last = DateTime.Now;
		DateTime busyUntil = DateTime.Now.AddSeconds(2);
		while (!Application.isQuitting)
		{
			DateTime now = DateTime.Now;
			Engine.Frame((float)(now - last).TotalSeconds);
			last = now;
			System.Threading.Thread.Sleep(16);
			if (now < busyUntil) continue;
			string cmd = null;
			lock (commands) if (commands.Count > 0) cmd = commands.Dequeue();
			if (cmd == null) { if (eof) break; continue; }
			busyUntil = now.AddSeconds(0.5);
			Console.WriteLine("> " + cmd);
			string[] w = cmd.Trim().Split(new[] { ' ' }, 3);
			// click and open take the rest of the line: a path may hold spaces
			string rest = string.Join(" ", w, 1, w.Length - 1);
			try
			{
				switch (w[0])
				{
				case "show": Console.Write(p.Show()); break;
				case "click": p.Click(rest); break;
				case "type": p.Type(w[1], w.Length > 2 ? w[2] : ""); break;
				case "wait": busyUntil = now.AddSeconds(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "open": p.Open(rest); break;
				case "push": p.Push(w[1], w.Length > 2 ? w[2] : "{}"); break;
				case "drag": string[] two = p.Paths(rest); p.Drag(two[0], two[1]); break;
				case "quit": Application.Quit(); break;
				case "": case "#": break;
				default: Console.WriteLine("commands: show, click PATH, type PATH TEXT, wait SECONDS, open C_X, push HEAD JSON, drag PATH TARGET, quit"); break;
				}
			}
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		return 0;
	}
}
