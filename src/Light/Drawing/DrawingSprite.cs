/*
 * The base drawing for world objects: a floor clip anchored at its top centre, with a target
 * sprite child whose bottom centre sits SQUARE_HEIGHT below that point. Update and Draw handle the
 * floor first and then the target sprite, so the sprite draws over the floor. The input hooks are
 * empty virtual methods that subclasses override.
 */
using VelraRio;
using Light.Drawing.ProgramAnimations;
using Light.Logic.Abstract;
using Light.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public abstract class DrawingSprite : MovieClip
	{
		public MovieClip targetSprite;
		public IProgramAnimation ProgramAnimation { get; set; } = new EmptyAnimation();

		public override float Alpha
		{
			get
			{
				return PlatformAlpha;
			}
			set
			{
				// Setting Alpha fades both the floor and the target sprite, while reading it
				// returns the floor's alpha. PlatformAlpha changes the floor alone.
				PlatformAlpha = targetSprite.Alpha = value;
			}
		}

		public float PlatformAlpha
		{
			get
			{
				return base.Alpha;
			}
			set
			{
				base.Alpha = value;
			}
		}

		/// <summary>
		/// CreateTargetSprite is virtual and runs here, before any subclass constructor body, so
		/// overrides must not depend on fields that such a body sets.
		/// </summary>
		public DrawingSprite(string sprite_name = "202cb962ac59075b964b07152d234b70") : base(Animations.Floor)
		{
			targetSprite = CreateTargetSprite(sprite_name);
			targetSprite.Position = new Vector2(0, WorldObject.SQUARE_HEIGHT);
			targetSprite.Registration = Registration.CenterDown;
			AddChild(targetSprite);
			Registration = Registration.CenterUp;
		}

		public virtual bool IsClickable => true;

		public virtual bool IsBorderVisible { get; set; }

		public virtual ClickAreaType ClickAreaType => ClickAreaType.TwoDimensions;

		/// <summary>
		/// The default click area is the size of the target sprite.
		/// </summary>
		public virtual Vector2 ClickArea => new Vector2(targetSprite.Width, targetSprite.Height);

		protected virtual MovieClip CreateTargetSprite(string sprite_name)
		{
			return new MovieClip(sprite_name);
		}

		public virtual void ParentWorldObject_Up(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
		}

		public virtual void ParentWorldObject_Down(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
		}

		public virtual void ParentWorldObject_Out(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
		}

		public virtual void ParentWorldObject_Over(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
		}

		public virtual void ParentWorldObject_Click(object sender, VelraRio.Controls.InputEventArgs eventArgs)
		{
		}

		public override void Update()
		{
			base.Update();
			targetSprite.Update();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			targetSprite.Draw(spriteBatch);
		}
	}
}
