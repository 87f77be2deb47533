// Stand-in for the GooglePlayGames plug-in: a sign-in service that is not rebuilt here; it never signs anyone in.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static PlayGamesPlatform Activate() { return Instance; }
		public bool IsAuthenticated() { return false; }
	}
}
