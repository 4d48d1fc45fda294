/*
 * A light bulb variant that only swaps in its own sprite.
 */
using Light.Drawing;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{
	public class EnergyEfficientBulb : LightBulb
	{
		protected override DrawingSprite CreateSprite (){
			return new DrawingEnergyEfficientBulb ();
		}
	}
}
