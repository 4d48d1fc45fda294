/*
 * The base for objects on the isometric grid. Each holds a grid index (i, j), a pixel position
 * derived from it, and a sprite with a click button. Once added to a World, it also holds four
 * side reflectors whose activity depends on which neighbouring cells are occupied. Changing i or j
 * recomputes the position, which a tween moves the sprite toward during Update. It also refreshes
 * reflector activity around both the old and the new cell. Objects can walk through Steps on a
 * timer (IsDynamic) or snap to the first step.
 */
using System.Collections.Generic;
using VelraRio;
using VelraRio.Controls;
using Light.Drawing;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Light.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Light.Logic.Abstract
{
	public abstract class WorldObject : IWorldObject
	{
		public readonly int id;
		public const float LEFT_PADDING = 0;
		public const float BOTTOM_PADDING = 9; // Padding - is a syllable invisible part of one square

		protected World world;
		public DrawingSprite sprite;
		private int _i;
		private int _j;

		protected abstract DrawingSprite CreateSprite();

		public SimpleButton button { get; private set; }

		public bool IsUpdated { get; private set; }

		/// <summary>
		/// One reflector per side, in GetActiveSidesInCoordinates order (A–B, B–C, C–D, D–A); index
		/// k faces the k-th neighbour checked in UpdateReflectorsActivities.
		/// </summary>
		public List<Reflector> reflectors = new List<Reflector>();

		/// <summary>
		/// When true, this object's sides stay active whatever is next to them, and neighbours
		/// leave their facing sides alone.
		/// </summary>
		public virtual bool IsPermanentlyActiveReflectors { get; set; }

		[Serializable]
		[Deserializable]
		public virtual int i
		{
			get
			{
				return _i;
			}
			set
			{
				// The old cell is refreshed first, so its neighbours reopen their facing sides.
				// The new cell is refreshed last, so this object's own reflectors end up matching
				// its new surroundings.
				var _old = Index;
				_i = value;
				UpdatePosition();
				UpdateReflectorsActivities(_old);
				UpdateReflectorsActivities(Index);
			}
		}

		[Serializable]
		[Deserializable]
		public virtual int j
		{
			get
			{
				return _j;
			}
			set
			{
				var _old = Index;
				_j = value;
				UpdatePosition();
				UpdateReflectorsActivities(_old);
				UpdateReflectorsActivities(Index);
			}
		}

		public virtual Vector2 ReflectorsPadding => Vector2.Zero;

		/// <summary>
		/// For side k, this object's reflector is active if the object is permanently active or the
		/// neighbour there is empty. A neighbour that is not permanently active gets its opposite
		/// side set active only when the cell at index is empty. Does nothing outside a world or
		/// before any reflectors exist.
		/// </summary>
		public void UpdateReflectorsActivities(Index index)
		{
			if (world == null || reflectors.Count <= 0)
				return;
			var nearestObjects = new List<WorldObject>() {
				world.GetObject(new Index() {i = index.i - 1, j = index.j}),
				world.GetObject(new Index() {i = index.i, j = index.j + 1}),
				world.GetObject(new Index() {i = index.i + 1, j = index.j}),
				world.GetObject(new Index() {i = index.i, j = index.j - 1}),
			};
			WorldObject here = world.GetObject(index);
			for (int i = 0; i < nearestObjects.Count; i++)
			{
				reflectors[i].IsActive = (IsPermanentlyActiveReflectors || nearestObjects[i] == null);
				if (nearestObjects[i] != null && !nearestObjects[i].IsPermanentlyActiveReflectors)
					nearestObjects[i].reflectors[GetMirroredReflectorIndex(i)].IsActive = (here == null);
			}
		}

		/// <summary>
		/// Opposite side: add 2 and wrap at 4, so 0↔2 and 1↔3; for example, 3 becomes 5 and then 1.
		/// </summary>
		private int GetMirroredReflectorIndex(int i)
		{
			i += 2;
			if (i >= 4) i -= 4;
			return i;
		}

		public Index Index
		{
			get
			{
				return new Index() {
					i = _i,
					j = _j
				};
			}
			// Assigns i and then j, each running a full update, so a move that changes both passes
			// through the cell (new i, old j).
			set
			{
				i = value.i;
				j = value.j;
			}
		}

		public Vector2 position { get; private set; }

		protected virtual void UpdatePosition()
		{
			// Retargets the tween instead of jumping, so the sprite glides to the new spot over
			// later updates, while the reflector segments move at once. Before AddInWorld the
			// reflector list is empty.
			position = GetPosition(Index);
			if (button is IsometricButton)
				((IsometricButton)button).Index = Index;
			progress.Set(position);
			var sides = GetActiveSidesInCoordinates();
			for (int i = 0; i < reflectors.Count; i++)
			{
				reflectors[i].startCoordinates = sides[i].start;
				reflectors[i].endCoordinates = sides[i].end;
			}
		}

		protected virtual List<Segment> GetActiveSidesInCoordinates()
		{
			var _position = position;
			return new List<Segment>() {
				new Segment(
					UnitConverter.ToCoordinates(new Vector2(0, ReflectorsPadding.Y) + _position), // Point A
					UnitConverter.ToCoordinates(_position + new Vector2(SQUARE_WIDTH / 2 - ReflectorsPadding.X, SQUARE_HEIGHT / 2)) // Point B
				),
				new Segment(
					UnitConverter.ToCoordinates(_position + new Vector2(SQUARE_WIDTH / 2 - ReflectorsPadding.X, SQUARE_HEIGHT / 2)), // Point B
					UnitConverter.ToCoordinates(_position + new Vector2(0, SQUARE_HEIGHT - ReflectorsPadding.Y)) // Point C
				),
				new Segment(
					UnitConverter.ToCoordinates(_position + new Vector2(0, SQUARE_HEIGHT - ReflectorsPadding.Y)), // Point C
					UnitConverter.ToCoordinates(_position + new Vector2(-SQUARE_WIDTH / 2 + ReflectorsPadding.X, SQUARE_HEIGHT / 2)) // Point D
				),
				new Segment(
					UnitConverter.ToCoordinates(_position + new Vector2(-SQUARE_WIDTH / 2 + ReflectorsPadding.X, SQUARE_HEIGHT / 2)), // Point D
					UnitConverter.ToCoordinates(_position + new Vector2(0, ReflectorsPadding.Y)) // Point A
				),
			};
		}

		/// <summary>
		/// The inverse of GetPosition, with the int cast truncating toward zero. If SQUARE_WIDTH
		/// were 90 and SQUARE_HEIGHT 45, index (i 1, j 2) maps to (45, 67.5), and back again j = (1
		/// + 3) / 2 = 2 and i = (3 - 1) / 2 = 1.
		/// </summary>
		public static Index GetIndex(Vector2 position)
		{
			return new Index() {
				j = (int)(position.X / (SQUARE_WIDTH / 2) + position.Y / (SQUARE_HEIGHT / 2)) / 2,
				i = (int)(position.Y / (SQUARE_HEIGHT / 2) - position.X / (SQUARE_WIDTH / 2)) / 2
			};
		}

		public static Vector2 GetPosition(Index index)
		{
			return new Vector2( index.j * (SQUARE_WIDTH / 2) - index.i * (SQUARE_WIDTH / 2),
							  index.j * (SQUARE_HEIGHT / 2) + index.i * (SQUARE_HEIGHT / 2));
		}

		public virtual Vector2 Center => position;

		public ObservableCollection<MoveStep> Steps { get; private set;} = new ObservableCollection<MoveStep>();

		public static float SQUARE_WIDTH => Graphics.Animations[Animations.SquareIsometric].Width - LEFT_PADDING;

		public static float SQUARE_HEIGHT => Graphics.Animations[Animations.SquareIsometric].Height - BOTTOM_PADDING;

		protected virtual bool DefaultIsManipulationAvailibleValue => true;

		private bool isManipulationAvailable;

		[Serializable]
		[Deserializable]
		public virtual bool IsManipulationAvailable
		{
			get { return isManipulationAvailable; }
			set
			{
				// Skipping an unchanged value keeps handlers from being attached or removed twice.
				// A sprite that is not clickable keeps the flag but gets no handlers.
				if (isManipulationAvailable == value)
					return;
				isManipulationAvailable = value;
				if (!sprite.IsClickable)
					return;
				if (isManipulationAvailable)
				{
					// For each event, the object's own handler is attached before the sprite's, so
					// it runs first.
					button.Click += Sprite_Click;
					button.Down += Sprite_Down;
					button.Up += Sprite_Up;
					button.Over += Button_Over;
					button.Out += Button_Out;
					button.Click += sprite.ParentWorldObject_Click;
					button.Down += sprite.ParentWorldObject_Down;
					button.Up += sprite.ParentWorldObject_Up;
					button.Over += sprite.ParentWorldObject_Over;
					button.Out += sprite.ParentWorldObject_Out;
				}
				else
				{
					button.Click -= Sprite_Click;
					button.Down -= Sprite_Down;
					button.Up -= Sprite_Up;
					button.Over -= Button_Over;
					button.Out -= Button_Out;
					button.Click -= sprite.ParentWorldObject_Click;
					button.Down -= sprite.ParentWorldObject_Down;
					button.Up -= sprite.ParentWorldObject_Up;
					button.Over -= sprite.ParentWorldObject_Over;
					button.Out -= sprite.ParentWorldObject_Out;
				}
			}
		}

		public ProgressForVector2 progress = new ProgressForVector2(MoveSpeed, 0.18f);
		private bool isDynamic;
		private Timer timer;
		private int currentStep = -1;

		[Serializable]
		[Deserializable]
		public bool IsDynamic
		{
			get { return isDynamic; }
			set
			{
				if (isDynamic == value)
					return;
				isDynamic = value;
				Reset();
			}
		}

		public const float MoveSpeed = 0.5f;

		/// <summary>
		/// Dynamic: restarts at step 0 and calls the timer handler at once, which moves to the
		/// first step and arms the timer. Static: stops the timer and snaps to the first step.
		/// Non-empty Steps requires world to be set.
		/// </summary>
		public virtual void Reset()
		{
			if (isDynamic)
			{
				currentStep = 0;
				timer.Stop();
				if (Steps.Count == 0)
					return;
				Timer_TimeIsUp(timer);
			}
			else
			{
				timer.Stop();
				if (Steps.Count == 0)
					return;
				world.MoveObject(Index, Steps[0].Index);
			}
		}

		private static int ID;

		/// <summary>
		/// The virtual CreateSprite runs before any subclass constructor body. The sprite's click
		/// area type picks the button kind, and the button must exist before
		/// IsManipulationAvailable attaches handlers. The field starts false, so only a default of
		/// true attaches them.
		/// </summary>
		public WorldObject()
		{
			id = ID++;
			Steps.CollectionChanged += Steps_CollectionChanged;
			sprite = CreateSprite();
			button = sprite.ClickAreaType == ClickAreaType.TwoDimensions ? new SimpleButton() : new IsometricButton();
			sprite.targetSprite.AddChild(button);
			button.AnimationData.Size = sprite.ClickArea;
			button.Registration = Registration.CenterDown;
			timer = new Timer();
			timer.TimeIsUp += Timer_TimeIsUp;
			IsManipulationAvailable = DefaultIsManipulationAvailibleValue;
		}

		/// <summary>
		/// Any addition, removal or replacement in Steps restarts the walk through Reset.
		/// </summary>
		private void Steps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Reset();
		}

		protected virtual void Sprite_Up(object sender, InputEventArgs eventArgs) { }

		protected virtual void Sprite_Down(object sender, InputEventArgs eventArgs) { }

		protected virtual void Button_Out(object sender, InputEventArgs eventArgs)
		{
			sprite.IsBorderVisible = false;
		}

		protected virtual void Button_Over(object sender, InputEventArgs eventArgs)
		{
			sprite.IsBorderVisible = true;
		}

		protected virtual void Sprite_Click(object sender, InputEventArgs eventArgs) { }

		/// <summary>
		/// Moves to the current step, advances with wraparound, then waits for the next step's
		/// Delay. With three steps after Reset: move to 0 and wait Steps[1].Delay, move to 1 and
		/// wait Steps[2].Delay, then move to 2 and wait Steps[0].Delay.
		/// </summary>
		private void Timer_TimeIsUp(Timer sender)
		{
			if (currentStep >= 0)
				world.MoveObject(Index, Steps[currentStep].Index);
			currentStep++;
			if (currentStep >= Steps.Count)
				currentStep = 0;
			timer.Reset(Steps[currentStep].Delay);
		}

		/// <summary>
		/// Builds one reflector per side, wires its events and registers it with the world. It then
		/// reassigns i and j to themselves so the setters run now that world is known.
		/// </summary>
		public virtual void AddInWorld(World world)
		{
			this.world = world;
			List<Segment> sides = GetActiveSidesInCoordinates();
			foreach (var segment in sides)
			{
				var reflector = CreateReflector();
				reflector.startCoordinates = segment.start;
				reflector.endCoordinates = segment.end;
				reflector.Reflecting += Reflector_Reflecting;
				reflector.StartReflect += Reflector_StartReflect;
				reflector.StopReflect += Reflector_StopReflect;
				reflectors.Add(reflector);
				this.world.AddReflector(reflector);
			}
			i = _i;
			j = _j;
		}

		public virtual void RemoveFromWorld()
		{
			foreach (var reflector in reflectors)
				world.RemoveObject(reflector);
			reflectors.Clear();
		}

		protected virtual Reflector CreateReflector()
		{
			return new Reflector() {
				absorption = 1f,
				opacity = 0f,
				IsActive = true,
			};
		}

		protected virtual void Reflector_StartReflect(Reflector sender)
		{
			// Counts the reflectors that are currently reflecting; IsReacting relies on every
			// start event being matched by a stop event.
			reflecting_reflectors_count++;
		}

		protected virtual void Reflector_StopReflect(Reflector sender)
		{
			reflecting_reflectors_count--;
		}

		protected virtual void Reflector_Reflecting(Reflector sender, List<CoreSource> sources, List<Energy> lostEnergies)
		{
		}

		public bool IsReacting => reflecting_reflectors_count > 0;

		private int reflecting_reflectors_count = 0;

		public virtual void Update()
		{
			// The sprite gets the tweened position before its own update. The button updates only
			// while manipulation is on and the sprite is clickable. The timer runs last and may
			// move the object.
			IsUpdated = true;
			progress.Update();
			sprite.Position.X = progress.X.value;
			sprite.Position.Y = progress.Y.value;
			sprite.Update();
			if (IsManipulationAvailable && sprite.IsClickable)
				button.Update();
			timer.Update();
		}

		public virtual void Draw(SpriteBatch spriteBatch)
		{
			sprite.Draw(spriteBatch);
			button.Draw(spriteBatch);
		}

		public virtual void NextDraw(SpriteBatch spriteBatch) { }
	}
}
