/*
 * The zoom every screen's camera starts from.
 */
namespace Light
{
	public static class CameraProperties
	{
		public static float InitialZoom = 1f;
	}
}
