/*
 * A final receiver that differs from its base only by using a buoy sprite.
 */
using Light.Drawing;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Light.Logic
{
	public class Buoy : FinalReceiver
	{
		protected override DrawingSprite CreateSprite (){
			return new DrawingBuoy ();
		}
	}
}
