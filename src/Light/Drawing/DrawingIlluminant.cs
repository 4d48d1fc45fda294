/*
 * Defines a clickable light receiver drawn as a LightBulbAnimation with a BlinkingArrow attached,
 * plus that arrow type. The arrow fades its tint back and forth between two RGB colours. The
 * receiver lights the bulb's glow while the pointer is over it, squashes the sprite slightly and
 * plays a click while it is pressed, and updates and draws the arrow after the base.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Light.Drawing
{
	/// <summary>
	/// The arrow's tint moves between the entries of colors in 70 equal steps per leg and wraps
	/// back to the first entry.
	/// </summary>
	public class BlinkingArrow : MovieClip
	{
		List<Vector3> colors = new List<Vector3>()
		{
			new Vector3(255, 165, 0),
			new Vector3(137, 181, 62),
		};

		Vector3 new_color;
		Vector3 increment;

		/// <summary>
		/// Index of the colour currently being approached.
		/// </summary>
		int new_color_index = 0;

		public BlinkingArrow() : base(Animations.Arrows)
		{
			Color = new Color(255, 165, 0);
			new_color = colors[0];
		}

		public override void Update()
		{
			base.Update();

			float steps = 70f;

			// On the first update increment is still zero, so the colour already equals colors[0];
			// that match picks index 1 and sets increment to (137-255, 181-165, 62-0)/70, about
			// (-1.69, 0.23, 0.89) per update.
			new_color += increment;

			Color = new Color((int)Math.Round(new_color.X), (int)Math.Round(new_color.Y), (int)Math.Round(new_color.Z));

			// The match is tested on rounded components so float steps still land on the target.
			if(new Vector3((int)Math.Round(new_color.X), (int)Math.Round(new_color.Y), (int)Math.Round(new_color.Z)) == colors[new_color_index])
			{
				// Snaps to the exact integer colour so rounding error does not carry into the next
				// leg.
				new_color = new Vector3((int)Math.Round(new_color.X), (int)Math.Round(new_color.Y), (int)Math.Round(new_color.Z));
				new_color_index++;
				if(colors.Count <= new_color_index)
				{
					new_color_index = 0;
				}
				increment.X = (colors[new_color_index].X - new_color.X) / steps;
				increment.Y = (colors[new_color_index].Y - new_color.Y) / steps;
				increment.Z = (colors[new_color_index].Z - new_color.Z) / steps;
			}
		}
	}

	public class DrawingIlluminant : DrawingReceiver
	{
		/// <summary>
		/// Assigned in CreateTargetSprite, so ArrowIndex and Update rely on that having run.
		/// </summary>
		protected MovieClip arrow { get; private set; }

		int arrowIndex;

		public int ArrowIndex
		{
			get
			{
				return arrowIndex;
			}
			set
			{
				arrowIndex = value;
				// The index is used directly as the arrow clip's frame.
				arrow.CurrentFrame = arrowIndex;
			}
		}

		public override bool IsClickable
		{
			get
			{
				return true;
			}
		}


		public void PlayDownSound()
		{
			VelraRio.Graphics.Sound[VelraRio.Sound.switch_oven_light_click_GkE7ZdNO].Play(0.2f, 0f, 0f);
		}

		public void PlayUpSound()
		{
			
		}

		public DrawingIlluminant()
		{
			
		}

		/// <summary>
		/// The arrow is built first, then added as a child of the target animation, which becomes
		/// the target sprite.
		/// </summary>
		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			arrow = CreateArrowSprite();
			MovieClip lbAnim = CreateTargetAnimation();
			lbAnim.AddChild(arrow);
			return lbAnim;
		}

		/// <summary>
		/// Subclasses override this and CreateTargetAnimation to swap the arrow or the body.
		/// </summary>
		protected virtual MovieClip CreateArrowSprite()
		{
			BlinkingArrow arrow = new BlinkingArrow();
			arrow.Registration = Registration.CenterDown;
			arrow.Position.Y = 10f;
			return arrow;
		}

		protected virtual MovieClip CreateTargetAnimation()
		{
			return new LightBulbAnimation() { Width = 64, Registration = Registration.CenterDown };
		}

		/// <summary>
		/// The glow cast needs targetSprite to implement IGlowingAnimation, as LightBulbAnimation
		/// does.
		/// </summary>
		public override void ParentWorldObject_Over(object sender, InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Over(sender, eventArgs);
			((IGlowingAnimation)targetSprite).AnimateGlow = true;
		}

		public override void ParentWorldObject_Out(object sender, InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Out(sender, eventArgs);
			((IGlowingAnimation)targetSprite).AnimateGlow = false;
		}

		public override void ParentWorldObject_Down(object sender, InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Down(sender, eventArgs);
			PlayDownSound();
			// Press shrinks ScaleY by 0.01 and release adds it back, so each Down must be paired
			// with an Up or the sprite's height drifts.
			targetSprite.ScaleY -= 0.01f;

		}

		public override void ParentWorldObject_Up(object sender, InputEventArgs eventArgs)
		{
			base.ParentWorldObject_Up(sender, eventArgs);
			PlayUpSound();
			targetSprite.ScaleY += 0.01f;
		}

		public override void Update()
		{
			base.Update();
			arrow.Update();
		}

		public virtual void DrawArrow(SpriteBatch spriteBatch)
		{
			arrow.Draw(spriteBatch);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			DrawArrow(spriteBatch);
		}
	}
}
