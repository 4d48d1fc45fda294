/*
 * A transformer drawing shown as a separator animation. Its glow brightens while IsGlowing and
 * fades otherwise, staying between 0.6 and 1. It draws one arrow frame for each entry in
 * ArrowActiveDirections.
 */
using VelraRio;
using Light.Extensions;
using Light.Logic;
using Light.Logic.Abstract;
using Light.LightEngine.Shell;
using Light.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Light.Drawing
{
	public class DrawingSeparator : DrawingTransformer
	{
		public bool IsGlowing { get; set; }

		protected override MovieClip CreateTargetAnimation()
		{
			return new SeparatorAnimation() { Width = 90 };
		}

		protected override MovieClip CreateArrowSprite()
		{
			return new MovieClip(Animations.SeparatorArrows) {
				Width = Width,
				Registration = Registration.Center,
				Alpha = 0.85f,
				Position = new Vector2(0, -Height / 2 + 3),
			};
		}

		public List<int> ArrowActiveDirections { get; set; } = new List<int>();

		public override void Update()
		{
			base.Update();
			((SeparatorAnimation)targetSprite).glow.Alpha += IsGlowing ? 0.05f : -0.05f;
			((SeparatorAnimation)targetSprite).glow.Alpha = Math.Min(1, Math.Max(0.6f, ((SeparatorAnimation)targetSprite).glow.Alpha));
		}

		public override void DrawArrow(SpriteBatch spriteBatch)
		{
			base.DrawArrow(spriteBatch);
			// The same arrow clip is redrawn once per listed frame: an empty list adds no arrows,
			// and a repeated entry draws that frame twice.
			foreach (int i in ArrowActiveDirections)
			{
				arrow.CurrentFrame = i;
				arrow.Draw(spriteBatch);
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

		}
	}
}
