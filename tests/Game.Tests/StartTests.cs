using Xunit;

public class StartTests
{
	[Fact]
	public void Login_screen_shows_the_areas()
	{
		using (Session s = new Session())
		{
			s.Shows("S1 Luoyang");
			System.Console.WriteLine(s.Screen);
		}
	}
}
