using System;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game: the server stand-in and the player in-process, on fresh data, the clock advanced by hand.
public class Session : IDisposable
{
	public readonly GameServer Server;
	public readonly Player Player;
	readonly string dir;
	public readonly System.Collections.Generic.List<string> Logs = new System.Collections.Generic.List<string>();

	public Session(string account = "player1")
	{
		// Engine, SceneConfig, the app paths and TGameSDK are static and shared by every test,
		// which is why the assembly turns off parallel tests. Each session first clears what the
		// last one left behind.
		Engine.Reset();
		SceneConfig.ins = null;
		dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		// The ports are read back from the server after Start, so Config.json can only be written
		// once the server is running.
		Server = new GameServer { HttpPort = 0, SocketPort = 0, SqlPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "gamedata.sql") };
		Server.Start();
		string assets = Path.Combine(dir, "StreamingAssets");
		Directory.CreateDirectory(assets);
		// Assets are copied to a per-session folder so that rewriting Config.json never touches
		// the copy in the build output.
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
			File.Copy(f, Path.Combine(assets, Path.GetFileName(f)));
		JSONNode config = JSON.Parse(File.ReadAllText(Path.Combine(assets, "Config.json")));
		config["MainServerURL"] = "http://127.0.0.1:" + Server.HttpPort + "/";
		config["SocketPort"] = Server.SocketPort.ToString();
		File.WriteAllText(Path.Combine(assets, "Config.json"), config.ToString());
		Application.streamingAssetsPath = assets;
		Application.persistentDataPath = Path.Combine(dir, "data");
		// Reloaded after the data path moves, so no prefs carry over from an earlier session.
		PlayerPrefs.Reload();
		TGameSDK.Account = account;
		TGameSDK.IsLogined = TGameSDK.isNewRole = TGameSDK.PaidForTests = false;
		// Log lines are collected so tests can assert that no exception was logged.
		Debug.Sink = Logs.Add;
		// Built last, after the paths, the config and the account are in place.
		Player = new Player();
	}

	// From the start to the main screen, with the role of the first area (or the one a button picks: AreaListLastBtn[1] is Lu Xun).
	public Session LogIn(string role = "V_Login/GameBtn")
	{
		Shows("V_Login/LastLogin \"S1 Luoyang\"");
		return Enter(role);
	}

	// From the start to the main screen, with a role (0 or 1) of the n-th area.
	public Session LogIn(int area, int role)
	{
		Shows("V_Login/Grid/AreaItem(Clone)#" + area + "/BgBtn");
		Click("V_Login/Grid/AreaItem(Clone)#" + area + "/BgBtn");
		return Enter("V_Login/AreaListLastBtn[" + role + "]");
	}

	Session Enter(string button)
	{
		Click(button);
		Until(() => Model<M_MainScene>("C_MainScene") != null, "the main screen");
		Settle();
		return this;
	}

	public MainCore Core { get { return Player.Core; } }
	public string Screen { get { return Player.Show(); } }

	// Runs frames until the condition holds (network answers arrive in real time).
	public void Until(Func<bool> done, string what)
	{
		Assert.True(Player.RunUntil(done), "timed out waiting for " + what + "\n" + Screen);
	}

	public void Shows(string text) { Until(() => Screen.Contains(text), text); }

	public void Click(string path) { Player.Click(path); Settle(); }

	// A few frames, enough for a local answer to come back.
	public void Settle(float seconds = 0.3f)
	{
		// This uses the wall clock, not game time. Each pass advances the game by 0.05 s and
		// sleeps 5 ms, so the default 0.3 s runs at most about 60 frames, or about 3 s of game
		// time.
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (DateTime.Now < end) { Engine.Frame(0.05f); System.Threading.Thread.Sleep(5); }
	}

	public T Model<T>(string controller) where T : ModelBase
	{
		// Null until the MVC manager exists, so Enter can poll this before the main screen loads.
		return Core.MVCManagerInc == null ? null : Core.MVCManagerInc.get_model(controller) as T;
	}

	public void Dispose()
	{
		Server.Stop();
		Engine.Reset();
		// A folder that cannot be deleted is left behind rather than failing the test.
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
