// What an event or a click hands to its handler: who raised it, its name and its data.
public class EventData
{
	public object Sender;
	public string Name;
	public object Data;

	public EventData(object sender, string name = null, object data = null)
	{
		Sender = sender;
		Name = name;
		Data = data;
	}
}
