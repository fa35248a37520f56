// Stand-in for the game's servers: the pushes that follow an action (a chat line, a guild copy team's news, the guild war's news), as the area server sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The fighters of each captain's guild copy team.
	readonly Dictionary<string, JsonArray> teams = new Dictionary<string, JsonArray>();
	// Each role's guild war (46-1) as its attacks (46-5) left it.
	readonly Dictionary<string, JsonObject> wars = new Dictionary<string, JsonObject>();

	// The team's answers carry its fighters as they stand: created (43-3), joined (43-8 invite, 43-18 hire), ordered (43-9), left (43-4, 43-6).
	JsonNode Team(string user, string code, JsonObject data, JsonNode file)
	{
		lock (sync)
		{
			teams.TryGetValue(user ?? "", out var team);
			switch (code)
			{
				case "43-3":
					teams[user] = (JsonArray)file?["teamcopyteaminfo"]?["fightuserlist"]?.DeepClone();
					break;
				case "43-8": case "43-18":
					var joined = new[] { "43-7", "43-17", "43-19" }.SelectMany(c => Lists(Read("php/" + c)))
						.FirstOrDefault(u => S(u["user_id"]) == S(data?["user_id"]));
					if (team == null || joined == null) return null;
					if (!team.Any(u => S(u["user_id"]) == S(joined["user_id"]))) team.Add(joined.DeepClone());
					break;
				case "43-9":
					if (team == null) break;
					var ids = data?["fight_user_ids"]?.AsArray().Select(S).ToList() ?? new List<string>();
					teams[user] = team = new JsonArray(team.OrderBy(u => ids.IndexOf(S(u["user_id"]))).Select(u => u.DeepClone()).ToArray());
					break;
				case "43-4": case "43-6":
					teams.Remove(user ?? "");
					break;
			}
			if ((code == "43-9" || code == "43-12") && team != null && file?["teamcopyteaminfo"] is JsonObject info)
				info["fightuserlist"] = team.DeepClone();
			return file;
		}
	}

	// A role's guild war (46-1) as its attacks left it.
	JsonNode War(string user, string code, JsonNode file)
	{
		lock (sync) return code == "46-1" && wars.TryGetValue(user ?? "", out var war) ? war.DeepClone() : file;
	}

	static IEnumerable<JsonNode> Lists(JsonNode file) =>
		file is JsonObject f ? f.Where(kv => kv.Value is JsonArray).SelectMany(kv => kv.Value.AsArray()) : Enumerable.Empty<JsonNode>();

	// The pushes that follow an answer: a chat line comes back on the channel; a fighter who joins a guild copy team, and the
	// team's fight result, are told to its captain; a guild war attack's news (the boss's HP, the damage, the fight's line, the
	// beaten enemy gone) is told to the guild.
	void Follow(Conn conn, string code, JsonObject data)
	{
		JsonNode push = null;
		string head = null;
		lock (sync)
		{
			var role = Role(conn.User);
			if (code == "15-2" && role != null && Read("php/11-1")?["userinfo"]?.DeepClone() is JsonObject ui)
			{
				head = "Socket_15_2";
				ui["hero_id"] = S(squads.GetValueOrDefault(conn.User)?.Values.FirstOrDefault(h => S(h["position"]) == "0")?["hero_id"]);   // the lead hero: the icon's colour
				push = new JsonArray(new JsonObject { ["type"] = S(data?["type"]), ["user_id"] = conn.User, ["content"] = S(data?["content"]), ["userinfo"] = User(ui, role) });
			}
			else if ((code == "43-8" || code == "43-18") && teams.TryGetValue(conn.User ?? "", out var team))
			{
				head = "Socket_43_2";
				push = team.First(u => S(u["user_id"]) == S(data?["user_id"])).DeepClone();
			}
			else if (code == "43-11")
			{
				head = "Socket_43_3";
				push = new JsonObject { ["team_copy_team_id"] = S(data?["team_copy_team_id"]) };
			}
			else if (code == "46-5" && (wars.GetValueOrDefault(conn.User) ?? Answer(conn.User, "46-1", null)) is JsonObject war
				&& Lists(Answer(conn.User, "46-3", null)).FirstOrDefault(u => S(u["id"]) == S(data?["user_id"])) is JsonNode enemy)
			{
				head = "Socket_46_1";
				var fight = Answer(conn.User, "46-5", data)["fightdata"];
				int damage = N(fight["damage"]);
				var hp = S(war["teamfightinfo"]["outstatus"]) == "normal" ? "outhp" : "inhp";   // the boss, then the base
				war["teamfightinfo"][hp] = Math.Max(N(war["teamfightinfo"][hp]) - damage, 0).ToString();
				war["userteamfight"]["damage"] = (N(war["userteamfight"]["damage"]) + damage).ToString();
				var line = new JsonObject { ["winner_user_id"] = S(fight["result"]) == "true" ? conn.User : S(enemy["id"]), ["attacker_user_id"] = conn.User,
					["attacker_nickname"] = S(role["nickname"]), ["defender_user_id"] = S(enemy["id"]), ["defender_nickname"] = S(enemy["nickname"]),
					["type"] = "1", ["damage"] = damage.ToString(), ["deathdamage"] = "0" };
				war["loglist"].AsArray().Add(line.DeepClone());
				wars[conn.User] = war;
				push = war.DeepClone();
				push["loglist"] = new JsonArray(line);
				if (S(fight["result"]) == "true") push["armylist"] = new JsonArray(new JsonObject { ["id"] = S(enemy["id"]), ["type"] = S(enemy["type"]), ["action"] = "delete" });
			}
		}
		if (head != null) Send(conn, head, Ok(push).ToJsonString(Js));
	}
}
