// Stand-in for the game's servers: the main server (HTTP) and the area server (TCP socket), answering from data files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public partial class GameServer
{
	// Error codes (rows of sg_code): wrong signature, refused (session, area, role, request code), nickname empty, nickname taken, wrong invite code.
	public const int BadSign = 10029, Refused = 10030, NickEmpty = 10031, NickTaken = 10032, BadInvite = 10076;

	public int HttpPort { get; set; } = 8480;
	public int SocketPort { get; set; } = 8481;
	public string Key { get; set; } = "sg2016";
	public string DataDir { get; set; } = Path.Combine(AppContext.BaseDirectory, "data");
	public string SqlPath { get; set; } = FindSql();
	public string InviteCode { get; set; } = "";
	// Answers set here replace the data file of the same name, e.g. ["http/user_init"] or ["php/13-1"].
	public Dictionary<string, string> Answers { get; } = new Dictionary<string, string>();
	public Action<string> Log { get; set; }

	static readonly JsonSerializerOptions Js = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly object sync = new object();
	readonly Dictionary<string, string> accounts = new Dictionary<string, string>(), sessions = new Dictionary<string, string>();
	readonly List<Conn> conns = new List<Conn>();
	TcpListener http, socket;
	JsonObject areas;
	bool inviteAccepted;
	int orders;

	class Conn { public TcpClient Tcp; public string User; }

	public void Start()
	{
		areas ??= (JsonObject)Read("http/area_list");
		http = new TcpListener(IPAddress.Loopback, HttpPort);
		http.Start();
		HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
		socket = new TcpListener(IPAddress.Loopback, SocketPort);
		socket.Start();
		SocketPort = ((IPEndPoint)socket.LocalEndpoint).Port;
		_ = Accept(http, ServeHttp);
		_ = Accept(socket, ServeSocket);
	}

	public void Stop()
	{
		http?.Stop();
		socket?.Stop();
		lock (sync) { foreach (var c in conns) c.Tcp.Close(); }
	}

	// Sends a server message (head e.g. "Socket_10_3", json = the whole envelope) to the connections bound to userId.
	public int Push(string userId, string head, string json)
	{
		List<Conn> to;
		lock (sync) to = conns.Where(c => c.User == userId).ToList();
		foreach (var c in to) Send(c, head, json);
		return to.Count;
	}

	// The player's push command, "HEAD CONTENT": the push as another player or the operator would cause it.
	void PushLine(string userId, string line)
	{
		int sp = line.IndexOf(' ');
		try { Push(userId, line.Substring(0, sp), Ok(JsonNode.Parse(line.Substring(sp + 1))).ToJsonString(Js)); }
		catch (Exception e) { Log?.Invoke("push refused: " + e.Message); }
	}

	// Closes the connections bound to userId (a dropped connection).
	public void Drop(string userId)
	{
		lock (sync) { foreach (var c in conns.Where(c => c.User == userId)) c.Tcp.Close(); }
	}

	static async Task Accept(TcpListener l, Action<TcpClient> serve)
	{
		try { while (true) { var c = await l.AcceptTcpClientAsync(); _ = Task.Run(() => serve(c)); } }
		catch (Exception) { }   // stopped
	}

	void ServeHttp(TcpClient tcp)
	{
		using (tcp)
		{
			try
			{
				var s = tcp.GetStream();
				tcp.ReceiveTimeout = 10000;
				var buf = new byte[65536];
				int len = 0, n;
				while (len < buf.Length && (n = s.Read(buf, len, buf.Length - len)) > 0)
				{
					len += n;
					if (Encoding.ASCII.GetString(buf, 0, len).Contains("\r\n\r\n")) break;
				}
				var target = Encoding.ASCII.GetString(buf, 0, len).Split(' ')[1];
				int q = target.IndexOf('?');
				var path = (q < 0 ? target : target.Substring(0, q)).Trim('/');
				var query = q < 0 ? "" : target.Substring(q + 1);
				byte[] body = null;
				string type = "application/json; charset=utf-8";
				if (path == "gamedata.sql" && File.Exists(SqlPath))
				{
					body = File.ReadAllBytes(SqlPath);
					type = "text/plain; charset=utf-8";
				}
				else
				{
					var env = HandleHttp(path, query.StartsWith("code=") ? query.Substring(5) : null);
					if (env != null) body = Encoding.UTF8.GetBytes(env.ToJsonString(Js));
					Log?.Invoke("http " + path + " -> " + (env == null ? "404" : env["code"].ToString()));
				}
				var head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + (body?.Length ?? 0) + "\r\nConnection: close\r\n\r\n";
				s.Write(Encoding.ASCII.GetBytes(head));
				if (body != null) s.Write(body);
			}
			catch (Exception e) { Log?.Invoke("http error " + e.Message); }
		}
	}

	JsonObject HandleHttp(string path, string code)
	{
		var file = Read("http/" + path.Replace('/', '_'));
		if (file is JsonObject f && f.ContainsKey("code")) return f;   // a whole envelope: answered as is
		var handled = new[] { "user/login", "user/beatcode", "area/list", "area/login", "area/register", "order/create" };
		if (file == null && !handled.Contains(path)) return null;
		var req = Unpack(code, out bool signed);
		if (!signed) return Error(BadSign);
		lock (sync)
		{
			switch (path)
			{
				case "user/login":
					var uid = S(req["uid"]);
					if (string.IsNullOrEmpty(uid)) return Error(Refused);
					if (!accounts.TryGetValue(uid, out var acc)) accounts[uid] = acc = (accounts.Count + 1).ToString();
					var sid = Guid.NewGuid().ToString("N");
					sessions[sid] = acc;
					return Ok(new JsonObject { ["account_id"] = acc, ["sessionid"] = sid, ["beatcode"] = InvitePending() });
				case "user/beatcode":
					if (InviteCode != "" && S(req["code"]) != InviteCode) return Error(BadInvite);
					inviteAccepted = true;
					return Ok(new JsonObject());
				case "area/list":
					if (Account(req) == null || InvitePending()) return Error(Refused);
					return Ok(areas.DeepClone());
				case "area/login":
					var area = Area(S(req["area_id"]));
					var role = area?["userlist"].AsArray().FirstOrDefault(u => S(u["id"]) == S(req["user_id"]));
					if (Account(req) == null || role == null) return Error(Refused);
					areas["lastlogin"] = new JsonObject { ["id"] = S(area["id"]), ["name"] = S(area["name"]), ["status"] = S(area["status"]),
						["user_id"] = S(role["id"]), ["nickname"] = S(role["nickname"]), ["gender"] = S(role["gender"]) };
					return Ok(new JsonObject { ["areaserverurl"] = "http://127.0.0.1:" + HttpPort + "/php",
						["sockethost"] = "127.0.0.1", ["socketport"] = SocketPort });
				case "area/register":
					area = Area(S(req["area_id"]));
					var nick = (S(req["nickname"]) ?? "").Trim();
					if (Account(req) == null || area == null) return Error(Refused);
					if (nick == "") return Error(NickEmpty);
					var roles = Roles().ToList();
					if (roles.Any(u => S(u["nickname"]) == nick)) return Error(NickTaken);
					role = new JsonObject { ["id"] = (roles.Select(u => int.Parse(S(u["id"]))).DefaultIfEmpty(10000).Max() + 1).ToString(),
						["area_id"] = S(area["id"]), ["area_name"] = S(area["name"]), ["nickname"] = nick, ["gender"] = S(req["gender"]) ?? "0", ["level"] = "1" };
					area["userlist"].AsArray().Add(role);
					area["hasrole"] = true;
					return Ok(role.DeepClone());
				case "order/create":
					if (Account(req) == null) return Error(Refused);
					return Ok(new JsonObject { ["order_id"] = (++orders).ToString(), ["product_id"] = S(req["product_id"]), ["nums"] = S(req["nums"]),
						["user_id"] = S(req["user_id"]), ["area_id"] = S(req["area_id"]) });
			}
		}
		if (path == "user/init" && S(file["dataurl"]) == "") file["dataurl"] = "http://127.0.0.1:" + HttpPort + "/gamedata.sql";
		return Ok(file);
	}

	void ServeSocket(TcpClient tcp)
	{
		var conn = new Conn { Tcp = tcp };
		lock (sync) conns.Add(conn);
		try
		{
			var r = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
			string line;
			while ((line = r.ReadLine()) != null)
			{
				int n = int.Parse(line.Substring(0, 2));
				var head = line.Substring(2, n);
				var data = line.Substring(2 + n);
				if (head == "C") { lock (sync) conn.User = data; }
				else if (head == "P") AnswerPhp(conn, data);
				else if (head == "Push") PushLine(conn.User, data);
			}
		}
		catch (Exception e) { Log?.Invoke("socket error " + e.Message); }
		lock (sync) conns.Remove(conn);
		tcp.Close();
	}

	void AnswerPhp(Conn conn, string line)
	{
		int q = line.IndexOf("?code=");
		var req = Unpack(q < 0 ? null : line.Substring(q + 6), out bool signed);
		var code = S(req?["code"]) ?? "0-0";
		var data = req?["data"] as JsonObject;
		var file = Answer(conn.User, code, data);
		file = Items(conn.User, code, data, file);
		file = Team(conn.User, code, data, file);
		file = SignUp(conn.User, code, data, file);
		file = Arena(conn.User, code, data, file);
		file = War(conn.User, code, file);
		JsonObject env;
		if (!signed) env = Error(BadSign);
		else if (file == null) env = Error(Refused);
		else if (file is JsonObject f && f.ContainsKey("code")) env = f;
		else env = Ok(file);
		lock (sync)
		{
			var role = Role(conn.User);
			if (role != null && env["content"] is JsonObject content) Level(code, role, content);
		}
		var ok = env["code"].ToString() == "0";
		Log?.Invoke("php " + code + " -> " + env["code"]);
		Send(conn, "Php_" + code.Replace('-', '_') + (ok ? "" : "_error"), env.ToJsonString(Js));
		if (ok) Follow(conn, code, data);
	}

	// The role keeps its level: every purse carries it, and a level in a data file only raises it (a level-up that the answer grants).
	void Level(string code, JsonNode role, JsonObject content)
	{
		if (code == "11-1" && content["userinfo"] is JsonObject ui)
		{
			if (Answers.ContainsKey("php/11-1")) role["level"] = S(ui["level"]);   // a test's own user data sets the level
			User(ui, role);
			ui["servertime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		}
		foreach (var purse in Purses(content))
		{
			int.TryParse(S(purse["level"]), out int granted);
			role["level"] = Math.Max(int.Parse(S(role["level"])), granted).ToString();
			purse["level"] = S(role["level"]);
		}
	}

	// The role's own fields in its user data.
	static JsonObject User(JsonObject ui, JsonNode role)
	{
		ui["id"] = S(role["id"]);
		ui["user_id"] = S(role["id"]);
		ui["nickname"] = S(role["nickname"]);
		ui["gender"] = S(role["gender"]);
		ui["level"] = S(role["level"]);
		return ui;
	}

	static IEnumerable<JsonObject> Purses(JsonNode n)
	{
		if (n is JsonArray a) return a.SelectMany(Purses);
		if (!(n is JsonObject o)) return Enumerable.Empty<JsonObject>();
		return o.SelectMany(kv => kv.Key == "purse" && kv.Value is JsonObject p ? new[] { p } : Purses(kv.Value)).ToList();
	}

	void Send(Conn c, string head, string json)
	{
		var b = Encoding.UTF8.GetBytes(head.Length.ToString("00") + head + json + "\n");
		try { lock (c) c.Tcp.GetStream().Write(b); }
		catch (Exception) { c.Tcp.Close(); }
	}

	// The signed request: escaped JSON + 32 hex MD5 of UPPER(key + JSON + key).
	JsonObject Unpack(string escaped, out bool signed)
	{
		signed = false;
		var s = escaped == null ? "" : WebUtility.UrlDecode(escaped);
		if (s.Length < 32) return null;
		var json = s.Substring(0, s.Length - 32);
		var sign = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes((Key + json + Key).ToUpperInvariant())));
		try
		{
			var req = JsonNode.Parse(json) as JsonObject;
			signed = req != null && s.EndsWith(sign, StringComparison.Ordinal);
			return req;
		}
		catch (Exception) { return null; }
	}

	JsonNode Read(string name)
	{
		string text;
		lock (sync) Answers.TryGetValue(name, out text);
		var file = Path.Combine(DataDir, name + ".json");
		if (text == null && File.Exists(file)) text = File.ReadAllText(file);
		return text == null ? null : JsonNode.Parse(text);
	}

	// A data file may answer by the request's data: {"when":[{"data":{"type":"2"},"answer":...}],"else":...}.
	static JsonNode Pick(JsonNode file, JsonObject data)
	{
		if (!(file is JsonObject f) || !f.ContainsKey("when")) return file;
		foreach (var w in f["when"].AsArray())
			if (w["data"].AsObject().All(kv => S(data?[kv.Key]) == S(kv.Value))) return w["answer"].DeepClone();
		return f["else"]?.DeepClone();
	}

	// The data file's answer to a role's request; the role's own answers (data/roles/ID.json, by request code) change its fields.
	JsonNode Answer(string user, string code, JsonObject data) => Merge(Pick(Read("php/" + code), data), Read("roles/" + user)?[code]);

	// Objects merge, values replace.
	static JsonNode Merge(JsonNode file, JsonNode patch)
	{
		if (!(file is JsonObject f) || !(patch is JsonObject p)) return patch == null ? file : patch.DeepClone();
		foreach (var kv in p) f[kv.Key] = Merge(f[kv.Key]?.DeepClone(), kv.Value);
		return f;
	}

	string Account(JsonObject req) =>
		sessions.TryGetValue(S(req["sessionid"]) ?? "", out var a) && a == S(req["account_id"]) ? a : null;
	bool InvitePending() => InviteCode != "" && !inviteAccepted;
	JsonNode Area(string id) => areas["arealist"].AsArray().FirstOrDefault(a => S(a["id"]) == id);
	IEnumerable<JsonNode> Roles() => areas["arealist"].AsArray().SelectMany(a => a["userlist"].AsArray());
	JsonNode Role(string id) => Roles().FirstOrDefault(u => S(u["id"]) == id);
	static string S(JsonNode n) => n?.ToString();
	static JsonObject Ok(JsonNode content) => new JsonObject { ["code"] = 0, ["content"] = content };
	static JsonObject Error(int code) => new JsonObject { ["code"] = code, ["content"] = new JsonObject() };

	static string FindSql()
	{
		foreach (var start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
			for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				var p = Path.Combine(d.FullName, "src", "StreamingAssets", "gamedata.sql");
				if (File.Exists(p)) return p;
			}
		return Path.Combine("src", "StreamingAssets", "gamedata.sql");
	}

	// Usage: GameServer [--http PORT] [--socket PORT] [--key RANDOMKEY] [--data DIR] [--sql PATH] [--invite CODE] [--answer NAME=JSON]...
	public static void Main(string[] args)
	{
		var s = new GameServer { Log = Console.WriteLine };
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			var v = args[i + 1];
			switch (args[i])
			{
				case "--http": s.HttpPort = int.Parse(v); break;
				case "--socket": s.SocketPort = int.Parse(v); break;
				case "--key": s.Key = v; break;
				case "--data": s.DataDir = Path.GetFullPath(v); break;
				case "--sql": s.SqlPath = Path.GetFullPath(v); break;
				case "--invite": s.InviteCode = v; break;
				case "--answer": s.Answers[v.Substring(0, v.IndexOf('='))] = v.Substring(v.IndexOf('=') + 1); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return;
			}
		}
		s.Start();
		Console.WriteLine("GameServer: http://127.0.0.1:" + s.HttpPort + "/ socket 127.0.0.1:" + s.SocketPort + " data " + s.DataDir + " sql " + s.SqlPath);
		Thread.Sleep(Timeout.Infinite);
	}
}
