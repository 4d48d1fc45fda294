/*
 * A plain block drawing whose target sprite is always the isometric square animation, whatever
 * sprite name is passed in.
 */
using VelraRio;

namespace Light.Drawing
{
	public class DrawingBlock : DrawingSprite
	{
        public DrawingBlock() : base("202cb962ac59075b964b07152d234b70") { }

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(Animations.SquareIsometric);
		}
	}
}
