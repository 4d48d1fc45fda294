/*
 * A floor tile that can always be manipulated and moved. With nothing on it, it moves only when
 * the swap target is null; otherwise the element on it decides. Drawing also advances the sprite's
 * program animation each frame.
 */
using Light.Drawing;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{
	public class MovableFloor : Floor, IMovable
	{
		public override bool CanMove (WorldObject swapObject)
		{
			if (!HasMovableElement) {
				return swapObject == null;
			} else {
				return ((IMovable)MovableElement).CanMove (swapObject);
			}
		}

		protected override bool DefaultIsManipulationAvailibleValue {
			get {
				return true;
			}
		}

		public MovableFloor():base(){
		}

		protected override DrawingSprite CreateSprite (){
			return new DrawingMovableFloor (this);
		}

		public override void Update ()
		{
			base.Update ();
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
			sprite.ProgramAnimation.Update ();
		}
	}
}
