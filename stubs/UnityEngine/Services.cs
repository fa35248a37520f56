// Stand-in for Unity's services: Time, Debug, PlayerPrefs (a file), Application, Resources (placeholders), WWW (real HTTP), yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		// The player and tests may read or redirect what the game logs.
		public static Action<string> Sink = s => Console.Error.WriteLine(s);
		public static void Log(object o) { Sink(o + ""); }
		public static void LogWarning(object o) { Sink("Warning: " + o); }
		public static void LogError(object o) { Sink("Error: " + o); }
		public static void LogException(Exception e) { Sink("Exception: " + e); }
	}

	public static class Application
	{
		// The folder of settings and data shipped with the game, and the folder where it keeps its own files.
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static bool isQuitting;
		public static string openedURL;
		public static void Quit() { isQuitting = true; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(File_))
						foreach (string line in File.ReadAllLines(File_))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}
		// Forgets what was read (after persistentDataPath changes).
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int def = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : def; }
		public static float GetFloat(string key, float def = 0) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : def; }
		public static void SetInt(string key, int v) { Values[key] = v.ToString(); }
		public static void SetFloat(string key, float v) { Values[key] = v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(File_, lines);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Resources
	{
		// Art, sound and prefabs are not shipped: every load gives a blank placeholder of the asked type.
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject go = new GameObject(name) { placeholder = true };
				Engine.Objects.Remove(go);
				return go;
			}
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static void UnloadAsset(Object o) { }
	}

	// A real HTTP GET, done in the background; a coroutine that yields it resumes when it is done.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		public string url;
		public byte[] bytes;
		public string error;
		float fraction;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.GetAsync(url);
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; bytes = new byte[0]; }
				fraction = 1;
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return fraction; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }

		// Escapes as Unity does: letters, digits and -_. stay, a space becomes '+', the rest %xx of UTF-8.
		public static string EscapeURL(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if (char.IsLetterOrDigit(c) && b < 128 || c == '-' || c == '_' || c == '.') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
