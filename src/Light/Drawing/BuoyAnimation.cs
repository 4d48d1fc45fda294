/*
 * Draws a buoy from a background clip plus buoy, head and shadow layers, and plays a bell once
 * when its frame reaches the buoy's last frame. The shadow is updated and drawn by this class
 * itself, and it is drawn before the base so it sits beneath the other layers. Setting ScaleX or
 * ScaleY repositions the shadow, and setting CurrentFrame arms or fires the bell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;

namespace Light.Drawing
{
	public class BuoyAnimation : PropertyGiverMovieClip, IReceiverAnimation
	{
		MovieClip buoy;
		MovieClip buoy_head;
		MovieClip shadow;

		/// <summary>
		/// Kept here as well as on buoy, so the getter returns the last value set.
		/// </summary>
		Color fillColor;
		bool sound_played;

		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;
				buoy.Color = fillColor;
			}
		}

		/// <summary>
		/// Integer percentage covered by one frame of the buoy clip, e.g. 11 frames gives 100 / 10
		/// = 10 and 7 frames gives 100 / 6 = 16.
		/// </summary>
		public int PercentFramesStep
		{
			get
			{
				return 100 / (buoy.FrameCount - 1);
			}
		}

		public override float CurrentFrame { get => base.CurrentFrame;
			set
			{
				base.CurrentFrame = value;

				// sound_played latches the bell so it rings once on reaching the last frame, and
				// it is re-armed as soon as a frame below the last is set.
				if(value >= buoy.FrameCount - 1)
				{
					if(!sound_played)
					{
						VelraRio.Graphics.Sound[VelraRio.Sound.bell_tone_or_idea_accent_performed_on_xylophone].Play(0.35f, 0f, 0f);
						sound_played = true;
					}
				}
				else
				{
					sound_played = false;
				}
			}
		}

		public override float ScaleX
		{
			get =>base.ScaleX;
			set
			{
				base.ScaleX = value;
				UpdateShadowPosition();
			}
		}

		public override float ScaleY
		{
			get => base.ScaleY;
			set
			{
				base.ScaleY = value;
				UpdateShadowPosition();
			}
		}

		/// <summary>
		/// The shadow is 1.2 times this clip's scale and sits 20 units up, scaled by Scale.Y, e.g.
		/// ScaleY 0.5 puts it at Y = -10.
		/// </summary>
		void UpdateShadowPosition()
		{
			shadow.Scale = Scale * 1.2f;
			shadow.Position.X = 0;
			shadow.Position.Y = -20f * Scale.Y;
		}

		public BuoyAnimation() : base(Animations.BuoyBackground)
		{
			buoy = new MovieClip(Animations.Buoy);
			buoy_head = new MovieClip(Animations.BuoyHead);
			shadow = new MovieClip(Animations.BuoyShadow);
			shadow.Alpha = 0.6f;

			shadow.Registration = Registration.Center;
			// The shadow goes through AddChild, while buoy and head go into Childs.
			this.AddChild(shadow);

			this.Childs.Add(buoy);
			this.Childs.Add(buoy_head);


		}
		/// <summary>
		/// The shadow is advanced here explicitly, after the base update.
		/// </summary>
		public override void Update()
		{
			base.Update();
			shadow.Update();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			shadow.Draw(spriteBatch);
			base.Draw(spriteBatch);
		}

	}
}
