// Stand-in for the game's servers: the tournaments as a role finds them after its sign-up (the PK seat it took, the cross-server entry), its PK challenges, the arena's tries after its fights.
using System.Collections.Generic;
using System.Text.Json.Nodes;

public partial class GameServer
{
	readonly Dictionary<string, int> seats = new Dictionary<string, int>();
	readonly HashSet<string> entrants = new HashSet<string>();
	// Each role's arena fights (28-5 against a rival) and bought tries (28-6).
	readonly Dictionary<string, int> arenaFights = new Dictionary<string, int>(), arenaBuys = new Dictionary<string, int>();

	JsonNode SignUp(string user, string code, JsonObject data, JsonNode file)
	{
		lock (sync)
		{
			int.TryParse(S(data?["index"]), out int index);
			if (code == "34-2")
			{
				var pk = Answer(user, "34-1", null)?["championshipinfo"]?["final32user"] as JsonArray;
				if (pk != null && index < pk.Count && S(pk[index]) == "0") seats[user] = index;   // a free seat: signed up, no fight
				else if (file?["content"]?["battleuserlist"] is JsonArray fighters)   // a challenge: the role that sent it is the challenger
					fighters[0] = new JsonObject { ["user_id"] = user, ["userinfo"] = new JsonObject { ["nickname"] = S(Role(user)["nickname"]) } };
			}
			else if (code == "47-2" && file != null) entrants.Add(user);
			else if (code == "34-1" && seats.TryGetValue(user ?? "", out index)) file["championshipinfo"]["final32user"][index] = user;
			else if (code == "47-1" && entrants.Contains(user ?? "")) file["matchinfo"]["final32user"].AsArray().Add(user);
			return file;
		}
	}

	// The arena's answers carry the role's fights and bought tries: the day's as its list (28-5) finds them, then its own.
	JsonNode Arena(string user, string code, JsonObject data, JsonNode file)
	{
		if (!(code == "28-5" || code == "28-6") || !(file is JsonObject arena) || arena.ContainsKey("code")) return file;
		lock (sync)
		{
			if (data?["user_id"] != null) arenaFights[user] = arenaFights.GetValueOrDefault(user) + 1;
			if (code == "28-6") arenaBuys[user] = arenaBuys.GetValueOrDefault(user) + 1;
			var day = Answer(user, "28-5", null);
			arena["fighttimes"] = (N(day["fighttimes"]) + arenaFights.GetValueOrDefault(user)).ToString();
			arena["buytimes"] = (N(day["buytimes"]) + arenaBuys.GetValueOrDefault(user)).ToString();
			return arena;
		}
	}
}
