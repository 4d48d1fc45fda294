/*
 * Draws each frame as a set of atlas regions, each moved between an item's initial and final
 * keyframe. Update runs the base update, then rebuilds properitiesToDraw for the current frame and
 * advances it with UpdateFrame. Draw looks up each region's atlas and combines the animated
 * offset, the item's values, and this object's colour, alpha, rotation, origin and scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio
{
	/// <summary>
	/// MovieClip can draw multiple textures at one time and has its own animation
	/// </summary>
	public class MovieClip : Animation
	{
		/// <summary>
		/// Scratch fields, overwritten for every item drawn.
		/// </summary>
		private Region region;
		private Texture2D atlas;
		private Rectangle bounds;

		private List<Properity> properitiesToDraw = new List<Properity>();

		/// <summary>
		/// Initializes a new instance of the <see cref="VelraRio.MovieClip"/> class.
		/// </summary>
		/// <param name="currentGraphicContainer">Current graphic container, which was loaded via SpriteSheet editor later on</param>
		/// <param name="speed">Animation speed [0;1], must be higher than 0, set 1 to animate normaly</param>
		public MovieClip(string currentGraphicContainer = "202cb962ac59075b964b07152d234b70", float speed = 1f) : base(currentGraphicContainer, speed) { }

		/// <summary>
		/// The main update method must be called in subclasses before childrens
		/// </summary>
		public override void Update()
		{
			base.Update();

			// An empty container, such as the default one, has no frames, so indexing Frames here
			// would fail.
			if (IsGraphicContainerEmpty())
				return;
			
			// Graphics are built before UpdateFrame advances the frame, so what gets drawn matches
			// the frame that was current at the start of Update.
			UpdateGraphics(); 
			UpdateFrame();
		}

		private bool IsGraphicContainerEmpty()
		{
			return this.AnimationData.Frames.Count == 0;
		}

		/// <summary>
		/// Updates the graphics of the current frame
		/// </summary>
		protected override void UpdateGraphics()
		{
			properitiesToDraw.Clear();


			// The interpolation factor divides by the keyframe span plus one. With Initial.Index
			// 2, Final.Index 5 and frame 4, it is (4-2)/(5-2+1) = 0.5. Positions include
			// ParentRealPosition, so base.Update must have refreshed it first.
			foreach (var item in this.AnimationData.Frames[(int)CurrentFrame].Items)
			{
				initial = item.Initial;
				final = item.Final;
				// normalize value
				float from0to1 = ((int)CurrentFrame - (float)item.Initial.Index) / (item.Final.Index - item.Initial.Index + 1);

				properitiesToDraw.Add(new Properity
				{
					RegionName = item.Name,
					Position = ParentRealPosition + this.initial.Position + (this.final.Position - initial.Position) * from0to1,
					Rotation = initial.Rotation + (final.Rotation - initial.Rotation) * from0to1,
					Scale = initial.Scale + (final.Scale - initial.Scale) * from0to1,
					Alpha = initial.Alpha + (final.Alpha - initial.Alpha) * from0to1,
					Origin = initial.Origin,
				});


			}
		}

		/// <summary>
		/// Drawing process of the MovieClip
		/// </summary>
		/// <param name="spriteBatch">SpriteBatch.</param>
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

			// Visibility is checked after base.Draw, so the InteractiveObject reporting still
			// happens for hidden objects.
			if (!IsVisible)
				return;

			for (int i = 0; i < properitiesToDraw.Count; i++)
			{
				region = Graphics.Regions[properitiesToDraw[i].RegionName];
				atlas = Graphics.Atlases[region.currentAtlas];

				bounds = region.bounds;
				Properity target = properitiesToDraw[i];
				// The item's origin is added to both the position and the origin argument. The
				// item therefore turns around its own pivot while its unrotated top-left stays at
				// the interpolated position. The three alphas multiply, so any one of them at 0
				// hides the draw.
				spriteBatch.Draw(
					atlas,
					animated.Position + target.Position + target.Origin,
					bounds,
					this.Color * animated.Alpha * Alpha * target.Alpha,
					animated.Rotation + target.Rotation + Rotation,
					animated.Origin + target.Origin + origin,
					animated.Scale * target.Scale * Scale,
					spriteEffects,
					0f);
			}
		}
	}
}
