/*
 * The platform and version the app reports to the game's web service.
 */
namespace Light
{
	public static class Strings
	{
		public const string PLATFORM = "Android";
		public const string APP_VERSION = "1.0";
	}
}
