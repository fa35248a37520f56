// Stand-in for the game's servers: an action on an item of the role's (sell, strengthen, wash, equip...) answered for that item.
using System.Text.Json.Nodes;

public partial class GameServer
{
	JsonNode Items(string user, string code, JsonObject data, JsonNode file)
	{
		return file;
	}
}
