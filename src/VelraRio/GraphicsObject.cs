/*
 * Holds one named animation record, which gives the unscaled size and frames, and turns it into
 * something that can be placed on screen. Each Update computes ParentRealPosition as
 * RealPosition() plus an offset from the horizontal and vertical alignment inside the parent
 * GraphicsObject. The Registration value sets a pivot (origin) from the record's unscaled size,
 * while Width, Height and Size apply the current scale. Box and both hit tests use the
 * ParentRealPosition and origin from the last Update, so they lag until Update has run. Draw does
 * nothing at this level, and subclasses do the drawing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace VelraRio
{
	/// <summary>
	/// Container for visual elements that operate with animations
	/// <para>
	/// GraphicsObject contains a animations container and may initializes SpriteSheets if setGraphicsContainer was setted
	/// the current object has alignment properties to align in current GameScreen
	/// also it has rotation, scaling and registration of its position
	/// </para>
	/// </summary>
	public class GraphicsObject : DisplayObject
	{
		/// <summary>
		/// Never null once the constructor has run, because the constructor always calls
		/// SetGraphicsContainer. RealWidth and RealHeight read it directly.
		/// </summary>
		private AnimationData animationData;
		//Registration position
		private Registration registration;
		//Alignment position
		private Vector2 alignPosition = new Vector2();
		//Alignment enums
		private HorizontalAlignment horizontalAlignment;
		private VerticalAlignment verticalAlignment;

		/// <summary>
		/// Rewritten on every Update. Box reads it, and subclasses add it to each drawn item's
		/// position.
		/// </summary>
		public Vector2 ParentRealPosition;

		/// <summary>
		/// Pivot in unscaled pixels. The Registration setter recomputes it, and Box subtracts it
		/// from ParentRealPosition.
		/// </summary>
		protected Vector2 origin = new Vector2(0f, 0f);
		private float _alpha = 1f;
		private Vector2 _scale = new Vector2(1f, 1f);

		public Color Color = Color.White;

		/// <summary>
		/// Subclasses assign these per item while interpolating a frame. Each holds the item's
		/// keyframe reference, not a copy.
		/// </summary>
		protected Properity initial;
		protected Properity final;
		/// <summary>
		/// Extra transform combined into every drawn item: position, rotation and origin are added,
		/// while scale and alpha are multiplied. The defaults are the values that leave a draw
		/// unchanged.
		/// </summary>
		protected Properity animated = new Properity() {
			Alpha = 1f,
			Position = new Vector2(0f, 0f),
			Rotation = 0f,
			Origin = new Vector2(0f, 0f),
			Scale = new Vector2(1f, 1f)
		};

		/// <summary>
		/// Records the same children passed to the base AddChild and RemoveChild.
		/// </summary>
		private List<DisplayObject> children = new List<DisplayObject>();

		public GraphicsObject(string animationName = "202cb962ac59075b964b07152d234b70")
		{
			this.IsVisible = true;
			// With the default argument, this builds the empty container described in
			// SetGraphicsContainer.
			SetGraphicsContainer(animationName);
		}

		/// <summary>
		/// Sets the animations container by name
		/// <para>
		/// If the parameter is the default value, an empty animations container is created
		/// </para>
		/// </summary>
		public virtual void SetGraphicsContainer(string animationName)
		{
			// Asking for the name already loaded returns early, so the record and origin stay as
			// they are. The name comparison only happens once a record exists.
			if(animationData != null)
				if(animationName == animationData.Name) {
					return;
				}
			
			// For the default name the record is 1×1 with no frames. Width and Height setters then
			// divide by 1, and frame-driven subclasses see an empty Frames list.
			if(animationName == "202cb962ac59075b964b07152d234b70") {
				animationData = new AnimationData() {
					Name = "202cb962ac59075b964b07152d234b70",
					Width = 1f,
					Height = 1f,
					Duration = 0,
					Play = false,
					AnimationLoop = AnimationLoop.None,
					Frames = new List<Frame>()
				};
			} else
				animationData = Graphics.Animations [animationName];
			
			// Reassigning the current registration recomputes origin from the new record's size.
			// For example, Center with a 64×32 record gives origin (32,16). Without this step the
			// pivot would still match the previous animation's size.
			Registration = registration;

		}
			
		public override void AddChild(DisplayObject child)
		{
			base.AddChild(child);
			this.children.Add(child);

		}

		public override void RemoveChild(DisplayObject child)
		{
			base.RemoveChild(child);
			this.children.Remove(child);
		}

		/// <summary>
		/// Stores the caller's object itself, so later changes the caller makes to it show up in
		/// the next draw.
		/// </summary>
		internal void SetAnimatedProperity(Properity animated)
		{
			this.animated = animated;
		}

		/// <summary>
		/// Gets the animation data.
		/// </summary>
		/// <value>The animation data.</value>
		public virtual AnimationData AnimationData {
			get { return animationData; }
		}

		/// <summary>
		/// Gets or sets the alpha.
		/// </summary>
		/// <value>The alpha.</value>
		public virtual float Alpha {
			get { return _alpha;  }
			set {
				_alpha = value;
			}
		}

		/// <summary>
		/// If false, the sprite will not take part on drawing process
		/// </summary>
		/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
		public virtual bool IsVisible { get; set; }

		/// <summary>
		/// Gets the box.
		/// </summary>
		/// <value>The box.</value>
		public Rectangle Box { get { return new Rectangle((int)(this.ParentRealPosition.X - origin.X), (int)(this.ParentRealPosition.Y - origin.Y), (int)Width, (int)Height); } }

		/// <summary>
		/// Checks if the other GraphicsObject's box intersects with this box
		/// </summary>
		/// <returns><c>true</c>, if there's an intersection, <c>false</c> otherwise.</returns>
		/// <param name="obj">Object.</param>
		public bool IsHitTest(GraphicsObject obj) { return this.Box.Intersects(obj.Box); }

		/// <summary>
		/// Checks if the given position is within this child's box	
		/// </summary>
		/// <returns><c>true</c>, if there's an intersection, <c>false</c> otherwise.</returns>
		/// <param name="position">Position.</param>
		public bool IsHitTest(Point position) { return this.Box.Intersects(new Rectangle(position.X, position.Y, 1, 1)); }

		/// <summary>
		/// Gets the registration and aligns the object relative to the new Registration.
		/// </summary>
		/// <value>The type of the registration.</value>
		public virtual Registration Registration {
			get { return registration; }
			// Uses RealWidth and RealHeight, so the origin ignores scale. For example, RightCenter
			// on a 100×40 record gives (100,20). A value not listed in the switch keeps the
			// previous origin.
			set {
				registration = value;
				switch(value) { 
					case Registration.LeftUp:
						origin = new Vector2(0, 0);
					break;
					case Registration.LeftCenter:
						origin = new Vector2(0, RealHeight / 2);
					break;
					case Registration.LeftDown:
						origin = new Vector2(0, RealHeight);
					break;
					case Registration.RightUp:
						origin = new Vector2(RealWidth, 0);
					break;
					case Registration.RightDown:
						origin = new Vector2(RealWidth, RealHeight);
					break;
					case Registration.RightCenter:
						origin = new Vector2(RealWidth, RealHeight / 2);
					break;
					case Registration.Center:
						origin = new Vector2(RealWidth / 2, RealHeight / 2);
					break;	
					case Registration.CenterDown:
						origin = new Vector2(RealWidth / 2, RealHeight);
					break;
					case Registration.CenterUp:
						origin = new Vector2(RealWidth / 2, 0);
					break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the horizontal alignment.
		/// <para>Can be left, center or right</para>
		/// </summary>
		/// <value>The horizontal alignment.</value>
		public virtual HorizontalAlignment HorizontalAlignment {
			get { return horizontalAlignment; }
			set {
				horizontalAlignment = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment. 
		/// <para>Can be top, center or bottom</para>
		/// </summary>
		/// <value>The vertical alignment.</value>
		public virtual VerticalAlignment VerticalAlignment {
			get { return verticalAlignment; }
			set {
				verticalAlignment = value;
			}
		}

		internal virtual void UpdateAlignPosition()
		{
			// Right uses the parent's scaled width minus this object's scaled width. Center uses
			// only half the parent's width, and the registration pivot is left to centre the
			// object itself. With parent width 200 and own width 50, Right gives X=150 and Center
			// gives X=100. A parent that is not a GraphicsObject gives 0.
			switch(this.horizontalAlignment) { 
				case  HorizontalAlignment.Left:
					alignPosition.X = 0;
				break;
				case HorizontalAlignment.Right:
					alignPosition.X = Parent is GraphicsObject ? (Parent as GraphicsObject).Width - this.Width : 0;
				break;
				case HorizontalAlignment.Center:
					alignPosition.X = Parent is GraphicsObject ? (Parent as GraphicsObject).Width / 2 : 0;
				break;
				default:
					alignPosition.X = 0;
				break;
			}

			switch(this.verticalAlignment) { 
				case VerticalAlignment.Top:
					alignPosition.Y = 0;
				break;
				case VerticalAlignment.Bottom:
					alignPosition.Y = Parent is GraphicsObject ? (Parent as GraphicsObject).Height - this.Height : 0;
				break;
				case VerticalAlignment.Center:
					alignPosition.Y =  Parent is GraphicsObject ? (Parent as GraphicsObject).Height / 2 : 0;
				break;
				default:
					alignPosition.Y = 0;
				break;
			}
		}

		/// <summary>
		/// Gets or sets the scale.
		/// </summary>
		/// <value>The scale.</value>
		public virtual Vector2 Scale {
			get { return _scale; }
			set {
				// Goes through ScaleX and ScaleY, so overrides of those setters also apply here.
				ScaleX = value.X;
				ScaleY = value.Y;
			}
		}

		/// <summary>
		/// Gets or sets the scale x.
		/// </summary>
		/// <value>The scale x.</value>
		public virtual float ScaleX {
			get { return _scale.X; }
			set { _scale.X = value; }
		}

		/// <summary>
		/// Gets or sets the scale y.
		/// </summary>
		/// <value>The scale y.</value>
		public virtual float ScaleY {
			get { return _scale.Y; }
			set { _scale.Y = value; }
		}

		/// <summary>
		/// Gets or sets the rotation.
		/// </summary>
		/// <value>The rotation.</value>
		public virtual float Rotation{ get; set; }

		/// <summary>
		/// Gets or sets the origin.
		/// </summary>
		/// <value>The origin.</value>
		public virtual Vector2 Origin {
			get { return origin; }
			set { origin = value; }
		}

		/// <summary>
		/// current Width with scale taking
		/// </summary>
		/// <value>The width.</value>
		public virtual float Width {
			get { return RealWidth * ScaleX; }
			// Sets both axes to the same factor. With RealWidth 100, assigning 50 sets ScaleX and
			// ScaleY to 0.5.
			set {  ScaleX = ScaleY = value / RealWidth; }
		}

		/// <summary>
		/// current Height with scale taking
		/// </summary>
		/// <value>The height.</value>
		public virtual float Height {
			get { return RealHeight * ScaleY;}
			set { ScaleX = ScaleY = value / RealHeight; }
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public virtual Point Size {
			get { return new Point((int)Width, (int)Height); }
			// Width and Height each set both scales, so the Height assignment runs last and
			// decides the result. On a 100×100 record, Size (200,50) ends with both scales at 0.5.
			set {
				Width = value.X;
				Height = value.Y;
			}
		}

		/// <summary>
		/// Gets the width of the real.
		/// </summary>
		/// <value>The width of the real.</value>
		public virtual float RealWidth { get { return animationData.Width; } }

		/// <summary>
		/// Gets the height of the real.
		/// </summary>
		/// <value>The height of the real.</value>
		public virtual float RealHeight { get { return animationData.Height; } }


		/// <summary>
		/// The main update method must be called in subclasses before childrens
		/// </summary>
		public virtual void Update()
		{
			// Alignment must be computed before position because it is added to it. The parent's
			// Width and Height are read here, so the parent should update first.
			UpdateAlignPosition();
			this.ParentRealPosition = RealPosition() + alignPosition;
		}

		/// <summary>
		/// The main drawing method is called in this method. The subclasses must call "base.Draw()" before the draw logic
		/// </summary>
		/// <param name="spriteBatch">SpriteBatch.</param>
		public virtual void Draw(SpriteBatch spriteBatch)
		{
		}
			
	}
}
