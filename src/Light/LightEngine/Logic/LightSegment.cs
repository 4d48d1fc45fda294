/*
 * One vertex of a traced light path, with the refractive index of the medium there.
 */
using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
	public class LightSegment
	{
		public Vector2 point;
		public float RefractiveIndex = 1;
		public LightSegment(){}
	}
}
