// Stand-in for the game's servers: an action on an item of the role's (sell, strengthen, wash, equip...) answered for that item.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

public partial class GameServer
{
	// The item the wash screen counts as its stone (M_EquipWash).
	const string WashStone = "60007";

	// Each role's items and heroes by id: from its bag (13-1) and hero (18-1) answers, then kept by every answer's itemlist/herolist entries.
	readonly Dictionary<string, Dictionary<string, JsonObject>> bags = new Dictionary<string, Dictionary<string, JsonObject>>(),
		squads = new Dictionary<string, Dictionary<string, JsonObject>>();
	SqliteConnection tables;

	JsonNode Items(string user, string code, JsonObject data, JsonNode file)
	{
		if (user == null || !(file is JsonObject answer) || answer.ContainsKey("code")) return file;
		lock (sync)
		{
			if (code == "13-1" || !bags.ContainsKey(user))
			{
				bags[user] = Ids(Read("php/13-1")?["items"]);
				squads[user] = Ids(Read("php/18-1")?["herolist"]);
			}
			if (!Act(code, data, answer, bags[user], squads[user])) return null;
			if (code == "18-9") answer["userinfo"]["site"] = data?["site"]?.DeepClone();   // the battle order as the role set it
			Keep(answer, bags[user], squads[user]);
		}
		return answer;
	}

	// Answers an action on the role's items from what the role has; false refuses it (not the role's item, too few materials).
	bool Act(string code, JsonObject data, JsonObject answer, Dictionary<string, JsonObject> items, Dictionary<string, JsonObject> heroes)
	{
		var codes = new[] { "13-3", "13-4", "13-5", "13-6", "13-7", "13-10", "13-11", "13-14", "18-10", "18-11" };
		if (!codes.Contains(code)) return true;
		var list = new List<JsonNode>();
		string named = S(data?[code == "18-10" ? "new_user_item_id" : "user_item_id"]) ?? "";
		items.TryGetValue(named, out var item);
		var entry = item == null ? null : Update(item);
		if (code == "13-3")   // sell: the chosen stacks go
		{
			var sold = (data?["user_item_ids"] as JsonArray)?.Select(S).ToList();
			if (sold == null || !sold.All(items.ContainsKey)) return false;
			answer["itemlist"] = new JsonArray(sold.Select(Delete).ToArray());
			return true;
		}
		if (item == null) return false;
		switch (code)
		{
			case "13-4":    // strengthen
			case "13-10":   // treasure strengthen: the fed treasures go
			case "13-14":   // fashion strengthen: the fashion's essence used (sg_dress)
				var fed = code == "13-10" ? (data["user_item_ids"] as JsonArray)?.Select(S).ToList() : new List<string>();
				if (fed == null || fed.Any(id => id == named || !items.ContainsKey(id))) return false;
				list.AddRange(fed.Select(Delete));
				var dress = code == "13-14" ? Row("sg_dress", S(item["item_id"])) : null;
				if (code == "13-14" && (dress == null || !Use(items, list, S(dress["essence_id"]), N(dress["costessence"]), named))) return false;
				entry["strengthlevel"] = (N(item["strengthlevel"]) + 1).ToString();
				answer["herolist"] = new JsonArray(heroes.Values.Select(Update).Where(h => Wears(h, entry)).ToArray());
				break;
			case "13-5":    // wash: a stone used, the data file's rolled values kept aside for 13-6
				if (!Use(items, list, WashStone, Math.Max(N(data["count"]), 1), named)) return false;
				var now = S(item["washdata"]).Split(',').Select(w => w.Split('|')).Where(w => w.Length == 3).ToDictionary(w => w[0], w => w[1]);
				foreach (var w in answer["washdata"].AsArray()) w[1] = now.GetValueOrDefault(S(w[0]), "0");
				entry["washdata"] = string.Join(",", answer["washdata"].AsArray().Select(w => string.Join("|", w.AsArray().Select(S))));
				break;
			case "13-6":    // keep (action 1: the rolled values added) or drop the rolled values
				entry["washdata"] = string.Join(",", S(item["washdata"]).Split(',').Select(w => w.Split('|')).Where(w => w.Length == 3)
					.Select(w => w[0] + "|" + (S(data["action"]) == "1" ? N(w[1]) + N(w[2]) : N(w[1])) + "|0"));
				break;
			case "13-7":    // combine fragments (sg_item combine_id, combineneeds): the made item is the reward
				var fragment = Row("sg_item", S(item["item_id"]));
				var product = Row("sg_item", S(fragment?["combine_id"]));
				if (product == null || !Use(items, list, S(item["item_id"]), N(fragment["combineneeds"]))) return false;
				var made = new JsonObject { ["action"] = "insert", ["id"] = (items.Keys.Select(id => N(id)).Max() + 1).ToString(), ["item_id"] = S(product["id"]),
					["type"] = S(product["type"]), ["count"] = "1", ["hero_id"] = "0", ["strengthlevel"] = "0", ["forwardlevel"] = "0",
					["strengthexp"] = "0", ["strengthexps"] = "0", ["strengthcoppers"] = "0", ["washdata"] = "", ["quantity"] = "1" };
				answer["rewards"]["itemlist"] = new JsonArray(made);
				break;
			case "13-11":   // refine: the level's materials used (sg_treasure refineconsume "level|item_id|count,...")
				var need = (S(Row("sg_treasure", S(item["item_id"]))?["refineconsume"]) ?? "").Split(',').Select(c => c.Split('|'))
					.FirstOrDefault(c => c.Length == 3 && N(c[0]) == N(item["forwardlevel"]));
				if (need == null || !Use(items, list, need[1], N(need[2]), named)) return false;
				entry["forwardlevel"] = (N(item["forwardlevel"]) + 1).ToString();
				break;
			case "18-10":   // put on a hero, in place of the item of the same place (a fight soul: at its slot's position)
			case "18-11":   // take off
				string slot = Slot(item);
				if (slot == null || !heroes.TryGetValue(S(data["user_hero_id"]) ?? "", out var wearer)) return false;
				var hero = Update(wearer);
				var heroList = new List<JsonNode> { hero };
				heroList.AddRange(heroes.Values.Where(h => h != wearer).Select(Update).Where(h => Off(h, slot, named)));
				entry["hero_id"] = "0";
				if (code == "18-11") Off(hero, slot, named);
				else
				{
					var worn = (JsonArray)(hero[slot] ??= new JsonArray());
					int at = slot == "fightsouldata" ? N(data["position"]) : worn.ToList().FindIndex(w => S(w[1]) == S(data["old_user_item_id"]));
					if (at < 0) at = worn.Count;
					while (worn.Count <= at) worn.Add(new JsonArray("0", "0", "0"));
					if (S(worn[at][1]) != named && items.TryGetValue(S(worn[at][1]), out var old))
					{
						var off = Update(old);
						off["hero_id"] = "0";
						list.Add(off);
					}
					worn[at] = new JsonArray(S(item["item_id"]), named, S(item["strengthlevel"]));
					entry["hero_id"] = S(hero["hero_id"]);
				}
				answer["herolist"] = new JsonArray(heroList.ToArray());
				break;
		}
		if (code != "13-7") list.Insert(0, entry);
		answer["itemlist"] = new JsonArray(list.ToArray());
		return true;
	}

	// The hero's list that holds an item of this type: [[item_id, id, strength level], ...].
	static string Slot(JsonObject item)
	{
		switch (S(item["type"]))
		{
			case "1": return "equipdata";
			case "11": return "treasuredata";
			case "13": return "fightsouldata";
			case "14": return "dressdata";
			default: return null;
		}
	}

	// Sets the item's strength level in the hero's list; false if the hero does not wear it.
	static bool Wears(JsonObject hero, JsonObject item)
	{
		var worn = hero[Slot(item) ?? ""]?.AsArray().FirstOrDefault(w => S(w[1]) == S(item["id"]));
		if (worn != null) worn[2] = S(item["strengthlevel"]);
		return worn != null;
	}

	// Takes the item off the hero's list (a fight soul leaves its slot empty); false if the hero does not wear it.
	static bool Off(JsonObject hero, string slot, string id)
	{
		var worn = hero[slot] as JsonArray;
		int at = worn == null ? -1 : worn.ToList().FindIndex(w => S(w[1]) == id);
		if (at < 0) return false;
		if (slot == "fightsouldata") worn[at] = new JsonArray("0", "0", "0");
		else worn.RemoveAt(at);
		return true;
	}

	// Takes count of the role's unworn items of this kind into the list (stacks lowered or gone); false if the role has fewer.
	static bool Use(Dictionary<string, JsonObject> items, List<JsonNode> list, string itemId, int count, string except = null)
	{
		var stacks = items.Values.Where(i => S(i["item_id"]) == itemId && N(i["hero_id"]) == 0 && S(i["id"]) != except).ToList();
		if (stacks.Sum(i => N(i["count"])) < count) return false;
		foreach (var stack in stacks.TakeWhile(i => count > 0))
		{
			int has = N(stack["count"]), taken = Math.Min(has, count);
			count -= taken;
			var left = has == taken ? Delete(S(stack["id"])) : Update(stack);
			if (has > taken) left["count"] = (has - taken).ToString();
			list.Add(left);
		}
		return true;
	}

	static JsonNode Delete(string id) => new JsonObject { ["action"] = "delete", ["id"] = id };

	static JsonObject Update(JsonObject record)
	{
		var update = (JsonObject)record.DeepClone();
		update["action"] = "update";
		return update;
	}

	static Dictionary<string, JsonObject> Ids(JsonNode list)
	{
		var ids = new Dictionary<string, JsonObject>();
		foreach (var e in (list as JsonArray ?? new JsonArray()).OfType<JsonObject>()) ids[S(e["id"]) ?? ""] = (JsonObject)e.DeepClone();
		return ids;
	}

	static int N(JsonNode n) => int.TryParse(S(n), out int v) ? v : 0;

	// Brings the role's items and heroes up to date with the answer's itemlist/herolist entries, wherever they stand (rewards too).
	static void Keep(JsonNode n, Dictionary<string, JsonObject> items, Dictionary<string, JsonObject> heroes)
	{
		if (n is JsonArray a) foreach (var e in a) Keep(e, items, heroes);
		if (!(n is JsonObject o)) return;
		foreach (var kv in o)
		{
			if (!(kv.Key == "itemlist" || kv.Key == "herolist") || !(kv.Value is JsonArray entries)) { Keep(kv.Value, items, heroes); continue; }
			var kept = kv.Key == "itemlist" ? items : heroes;
			foreach (var e in entries.OfType<JsonObject>())
			{
				string id = S(e["id"]) ?? "", action = S(e["action"]);
				if (action == "delete") kept.Remove(id);
				if (action == "insert" && !kept.ContainsKey(id)) kept[id] = new JsonObject();
				if ((action == "insert" || action == "update") && kept.TryGetValue(id, out var record)) foreach (var f in e) record[f.Key] = f.Value?.DeepClone();
			}
		}
	}

	// A row of the game's tables (gamedata.sql, from which the client makes its database), its columns as strings; null if none.
	JsonObject Row(string table, string id)
	{
		if (tables == null)
		{
			tables = new SqliteConnection("Data Source=:memory:");
			tables.Open();
			using (var load = tables.CreateCommand())
			{
				load.CommandText = File.ReadAllText(SqlPath);
				load.ExecuteNonQuery();
			}
		}
		using (var query = tables.CreateCommand())
		{
			query.CommandText = "SELECT * FROM " + table + " WHERE id = $id";
			query.Parameters.AddWithValue("$id", id ?? "");
			using (var r = query.ExecuteReader())
			{
				if (!r.Read()) return null;
				var row = new JsonObject();
				for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.GetValue(i).ToString();
				return row;
			}
		}
	}
}
