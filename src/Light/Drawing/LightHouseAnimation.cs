/*
 * Draws a lighthouse from background, body, colouring, head and light layers with clouds around
 * it. Setting CurrentFrame keeps the light's own frame, and at the colouring clip's last frame it
 * rings a bell once and starts the light. UseBlueSprites and UseOrangeSprites swap the head and
 * light graphics, and scale changes move the light to stay on the head.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;

namespace Light.Drawing
{
	public class LightHouseAnimation : PropertyGiverMovieClip, IReceiverAnimation
	{
		protected MovieClip lighthouse;
		MovieClip lighthouse_coloring;
		MovieClip lighthouse_head;
		MovieClip light;

		Clouds clouds;

		/// <summary>
		/// Applied to the colouring layer only when FillColor is set.
		/// </summary>
		Microsoft.Xna.Framework.Color fillColor = new Microsoft.Xna.Framework.Color(238, 174, 50);
		bool sound_played;

		public Microsoft.Xna.Framework.Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;
				lighthouse_coloring.Color = fillColor;
			}
		}

		public int AnimationTotalFrameCount
		{
			get
			{
				return lighthouse_coloring.FrameCount;
			}
		}

		public int PercentFramesStep
		{
			get
			{
				return 100 / (lighthouse_coloring.FrameCount - 1);
			}
		}

		public override float ScaleX { get => base.ScaleX;
			set
			{
				base.ScaleX = value;
				
				UpdateLightPosition(Scale);
			}
		}
		public override float ScaleY { get => base.ScaleY;
			set
			{
				base.ScaleY = value;

				UpdateLightPosition(Scale);
			}
		}

		public override float CurrentFrame { get => base.CurrentFrame;
			set
			{
				// The light's frame is saved and restored around the base setter so the beam keeps
				// its own frame.
				var light_frame = light.CurrentFrame;
				base.CurrentFrame = value;
				light.CurrentFrame = light_frame;
				// The bell is latched by sound_played and re-armed below the last frame, while
				// light.Play is called on each set at or past that frame.
				if(value >= lighthouse_coloring.FrameCount - 1)
				{
					if(!sound_played)
					{
						VelraRio.Graphics.Sound[VelraRio.Sound.bell_tone_or_idea_accent_performed_on_xylophone].Play(0.35f, 0f, 0f);
						sound_played = true;
					}

					light.Play();
				}
				else
				{
					sound_played = false;
				}
			}
		}

		public void UseBlueSprites()
		{
			lighthouse_head.SetGraphicsContainer(Animations.LighthouseHeadBlue);
			light.SetGraphicsContainer(Animations.LightBlue);
		}
		public void UseOrangeSprites()
		{
			lighthouse_head.SetGraphicsContainer(Animations.LighthouseHead);
			light.SetGraphicsContainer(Animations.Light);
		}

		public LightHouseAnimation() : base(Animations.LighthouseBackground)
		{
			lighthouse = new MovieClip(Animations.Lighthouse);
			lighthouse_coloring = new MovieClip(Animations.LighthouseColoring);
			lighthouse.Color = Constants.LightHouseFillColor * 0.95f;
			lighthouse_head = new MovieClip(Animations.LighthouseHead);
			light = new MovieClip(Animations.Light);

			clouds = new Clouds();

			this.AddChild(clouds);
			Childs.Add(lighthouse);
			Childs.Add(lighthouse_coloring);
			Childs.Add(lighthouse_head);
			Childs.Add(light);
			UpdateLightPosition(Scale);
		}

		/// <summary>
		/// The light sits at (69, -178) scaled, e.g. scale 0.5 puts it at (34.5, -89).
		/// </summary>
		void UpdateLightPosition(Vector2 scale)
		{
			light.Position.X = 69f * scale.X;
			light.Position.Y = -178f * scale.Y;
		}

		public override void Update()
		{
			base.Update();
			clouds.Update();
		}

		/// <summary>
		/// Back clouds, then the lighthouse, then front clouds.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			clouds.DrawBack(spriteBatch);
			base.Draw(spriteBatch);
			clouds.DrawFront(spriteBatch);
		}
	}
}
