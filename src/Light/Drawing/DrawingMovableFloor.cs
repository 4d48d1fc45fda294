/*
 * A movable floor tile with an isometric click area. Its sprite brightens while the pointer is
 * over it and dims after the pointer leaves, with alpha held between 0.6 and 1.
 */
using VelraRio.Controls;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Light.Serialization;
using VelraRio;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Light.Logic;
using Light.Drawing.ProgramAnimations;

namespace Light.Drawing
{
	public class DrawingMovableFloor : DrawingMovable
	{
		private readonly MovableFloor owner;
		/// <summary>
		/// Stays zero until the first hover, so before then alpha is only clamped into range.
		/// </summary>
		private float sprite_alpha_increment = 0;

		public override ClickAreaType ClickAreaType => ClickAreaType.Isometric;

		public DrawingMovableFloor(MovableFloor owner) : base()
		{
			this.owner = owner;
		}

		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(Animations.FloorMovable) { Width = 90 };
		}

		public override void ParentWorldObject_Over(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Over(sender, eventArgs);
			// At 0.05 per update, going from 0.6 to 1 takes eight updates; Out reverses the
			// direction at the same rate.
			sprite_alpha_increment = 0.05f;
		}

		public override void ParentWorldObject_Out(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Out(sender, eventArgs);
			sprite_alpha_increment = -0.05f;
		}

		public override void Update()
		{
			base.Update();
			targetSprite.Alpha += sprite_alpha_increment;
			targetSprite.Alpha = Math.Max(0.6f, Math.Min(1, targetSprite.Alpha));
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
		}
	}
}
