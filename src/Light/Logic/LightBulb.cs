/*
 * An Illuminant whose CreateSprite override supplies a new DrawingIlluminant.
 */
using Light.Drawing;
using Light.Logic.Abstract;

namespace Light.Logic
{
	public class LightBulb : Illuminant
	{
		protected override DrawingSprite CreateSprite ()
		{
			return new DrawingIlluminant ();
		}
	}
}
