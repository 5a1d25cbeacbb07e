// Stand-in for the SimpleJSON library: JSONClass is only a parameter type in the game.
namespace SimpleJSON
{
	public class JSONClass { }
}
