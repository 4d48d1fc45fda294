/*
 * Colours and names shared by the game's screens and drawings.
 */
using Microsoft.Xna.Framework;

namespace Light
{
	public static class Constants
	{
		public static Color BackgroundColor = new Color(24, 44, 66);
		public static Color LightHouseFillColor = new Color(255, 214, 92);
		public static Color LightbulbFillColor = new Color(255, 226, 120);
		public static string LevelFileExstention = ".xml";
	}
}
