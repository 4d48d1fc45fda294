/*
 * Draws a wind turbine as a static tower with a spinning rotor and drifting clouds, and spins the
 * rotor faster while the wind farm holds energy. The animation passes scale and animation speed on
 * to the rotor. The receiver eases that speed through a Progress value each update, toward 6 while
 * WindFarm.Accumulation is above zero and toward MinAnimationAcceleration otherwise.
 */
using System;
using VelraRio;
using VelraRio.Controls;
using VelraRio.Tools;
using Light.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class WindFarmAnimation : InfinityReceiverAnimation
	{
		MovieClip rotor;
		Clouds clouds;

		public override float ScaleX { get => base.ScaleX;
            set
            {
                // The rotor gets the same scale, then is moved to suit the new height.
                rotor.ScaleX = base.ScaleX = value;

				UpdateRotorPosition();
            }
        }
        public override float ScaleY { get => base.ScaleY;
            set
            {
				rotor.ScaleY = base.ScaleY = value;

				UpdateRotorPosition();
			}
        }

		/// <summary>
		/// The rotor sits 5 right and 60 below the top, e.g. Height 150 gives (5, -90).
		/// </summary>
		void UpdateRotorPosition()
		{
			rotor.Position = new Vector2(5, -Height + 60);
		}

		/// <summary>
		/// Setting the speed here also sets the rotor's speed, so the blades follow the receiver's
		/// easing.
		/// </summary>
		public override float AnimationAcceleration { get => base.AnimationAcceleration;
            set
            {
				rotor.AnimationAcceleration = base.AnimationAcceleration = value;
            }
        }

		public WindFarmAnimation() : base(Animations.WindFarmStatic)
		{
			rotor = new MovieClip(Animations.WindFarmRotor);
			rotor.AnimationLoop = AnimationLoop.Circle;
			rotor.Registration = Registration.Center;
			// The random starting frame keeps neighbouring turbines out of phase.
			rotor.CurrentFrame = Rand.Get(0, rotor.FrameCount - 1);
			rotor.Play();
			AddChild(rotor);

			clouds = new Clouds();
			// Lifts the clouds 12 units above this clip's origin.
			clouds.Position.Y -= 12f;
			AddChild(clouds);

		}

		public override void Update()
		{
			base.Update();
			rotor.Update();
			clouds.Update();
		}

		/// <summary>
		/// Back clouds, then tower, rotor and front clouds, so clouds pass both behind and in front
		/// of the turbine.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			clouds.DrawBack(spriteBatch);
			base.Draw(spriteBatch);
			rotor.Draw(spriteBatch);
			clouds.DrawFront(spriteBatch);
		}

	}


	public class DrawingWindFarm : DrawingIlluminant
	{
		public WindFarm WindFarm { get; private set; }
		public override bool IsClickable
		{
			get
			{
				return false;
			}
		}

		public float MinAnimationAcceleration { get; set; } = 1f;
		
		/// <summary>
		/// Eased animation speed; 0.038 is passed to the Progress constructor.
		/// </summary>
		Progress p = new Progress(0.038f);

		public DrawingWindFarm(WindFarm windFarm)
		{
			WindFarm = windFarm;
			Popup.IsVisible = false;
			// Starts at rest, with current and target both at the minimum speed.
			p.value = p.newValue = MinAnimationAcceleration;
		}

		protected override MovieClip CreateTargetAnimation()
		{
			return new WindFarmAnimation() { Width = 96 };
		}

		/// <summary>
		/// Left empty so the wind farm neither plays the click nor squashes on press; the same
		/// applies to release.
		/// </summary>
		public override void ParentWorldObject_Down(object sender, InputEventArgs eventArgs)
		{
			
		}

		public override void ParentWorldObject_Up(object sender, InputEventArgs eventArgs)
		{
			
		}

		public override void Update()
		{
			base.Update();

			if(WindFarm.Accumulation > 0)
			{
				// Set is called only when the target changes, not on every update while the state
				// stays the same.
				if(p.newValue != 6)
				{
					p.Set(6f);
				}
			}
			else
			{
				if(p.newValue != MinAnimationAcceleration)
				{
					p.Set(MinAnimationAcceleration);
				}
			}

			p.Update();
			// The eased value goes to WindFarmAnimation, which passes it on to the rotor.
			targetSprite.AnimationAcceleration = p.value;
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
		}

	}
}
