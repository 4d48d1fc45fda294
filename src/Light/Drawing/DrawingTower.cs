/*
 * A non-clickable sprite drawn as a Tower clip 60 wide.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;
using Light.Logic;

namespace Light.Drawing
{
	public class DrawingTower : DrawingSprite
	{
		public override bool IsClickable
		{
			get
			{
				return false;
			}
		}

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(Animations.Tower) { Width = 60 };
		}

		public DrawingTower() : base("202cb962ac59075b964b07152d234b70")
		{

		}
	}
}
