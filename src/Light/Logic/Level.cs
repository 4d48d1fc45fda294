/*
 * The playable level: Load builds a World from a level file, Update runs it and raises Completed
 * once when every final receiver (lighthouses, buoys) is full, and Draw shows it through the game
 * screen's camera.
 *
 * A level file is XML: <Level Width=".." Height=".."> holds an optional <Notice Rus=".." Eng=".."/>
 * and one element per world object, named by its class in Light.Logic. The object's attributes set
 * its [Deserializable] members (i and j first). Inside it, <Step> elements are its MoveSteps, a
 * <Door> of an Accumulator is one of its doors, a <PortalExit> of a Portal is its exit, and an
 * object inside a Floor (a Mirror) stands on that floor and moves with it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Light.LightEngine.Shell;
using Light.Logic.Abstract;
using Light.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VelraRio;

namespace Light.Logic
{
	public class Level
	{
		public delegate void LevelEventHandler(Level sender);

		public event LevelEventHandler Loaded;
		public event LevelEventHandler Completed;

		public LocalizedString NoticeData;
		public World world;

		bool completed;

		public void Load(string levelPath)
		{
			world?.Dispose();
			completed = false;

			var root = XDocument.Load(levelPath).Root;
			world = new World();
			world.Width = (int)root.Attribute("Width");
			world.Height = (int)root.Attribute("Height");

			var notice = root.Element("Notice");
			NoticeData = notice == null ? null : new LocalizedString((string)notice.Attribute("Rus"), (string)notice.Attribute("Eng"));

			foreach (var element in root.Elements().Where(x => x.Name != "Notice"))
			{
				var obj = Create(element);
				world.AddObject(obj);
				AddSteps(obj, element);

				if (obj is Accumulator accumulator)
					foreach (var doorElement in element.Elements("Door"))
						world.AddObject(accumulator.AddDoor((Door)Create(doorElement)));

				if (obj is Floor floor)
					foreach (var movableElement in element.Elements().Where(x => x.Name != "Step"))
					{
						var movable = Create(movableElement);
						movable.Index = floor.Index;
						movable.AddInWorld(world);
						floor.MovableElement = movable;
					}

				if (obj is Portal portal)
				{
					var exit = (PortalExit)world.AddObject(Create(element.Element("PortalExit")));
					exit.Entrance = portal;
					portal.Exit = exit;
				}
			}

			var center = WorldObject.GetPosition(new Index { i = world.Height, j = world.Width }) / 2f;
			ScreenManager.CurrentScreen?.Camera.SetPositionImmidiatly(center);

			Loaded?.Invoke(this);
		}

		static WorldObject Create(XElement element)
		{
			var type = typeof(Level).Assembly.GetType(typeof(Level).Namespace + "." + element.Name.LocalName, true);
			var obj = (WorldObject)Activator.CreateInstance(type);
			Deserialize(obj, element, "i", "j");
			Deserialize(obj, element);
			return obj;
		}

		/// <summary>
		/// The object's MoveSteps, once it stands in the world that they move it in.
		/// </summary>
		static void AddSteps(WorldObject obj, XElement element)
		{
			foreach (var step in element.Elements("Step"))
			{
				var moveStep = new MoveStep();
				Deserialize(moveStep, step);
				obj.Steps.Add(moveStep);
			}
		}

		/// <summary>
		/// Sets each [Deserializable] member named by an attribute (only the given names, when any).
		/// </summary>
		static void Deserialize(object target, XElement element, params string[] only)
		{
			foreach (var attribute in element.Attributes())
			{
				string name = attribute.Name.LocalName;
				if (only.Length > 0 ? !only.Contains(name) : (name == "i" || name == "j") && target is WorldObject)
					continue;

				var member = target.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance)
					.FirstOrDefault(x => Attribute.IsDefined(x, typeof(DeserializableAttribute), true));
				if (member == null)
					throw new FormatException("Unknown member " + name + " of " + target.GetType().Name);

				if (member is PropertyInfo property)
					property.SetValue(target, Parse(attribute.Value, property.PropertyType));
				else if (member is FieldInfo field)
					field.SetValue(target, Parse(attribute.Value, field.FieldType));
			}
		}

		/// <summary>
		/// A value of a level file: a number, bool, text, enum, Index ("i;j") or Energy ("value" or
		/// "value;type").
		/// </summary>
		public static object Parse(string text, Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type == typeof(Index))
			{
				var parts = text.Split(';');
				return new Index { i = int.Parse(parts[0]), j = int.Parse(parts[1]) };
			}
			if (type == typeof(Energy))
			{
				var parts = text.Split(';');
				double value = double.Parse(parts[0], CultureInfo.InvariantCulture);
				return parts.Length > 1 ? new Energy(value, (EnergyType)Enum.Parse(typeof(EnergyType), parts[1])) : new Energy(value);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		public bool IsCompleted
		{
			get
			{
				var receivers = world.grid.SelectMany(x => x).OfType<FinalReceiver>().ToList();
				return receivers.Count > 0 && receivers.All(x => x.IsFull);
			}
		}

		public void Update()
		{
			if (world == null)
				return;

			world.Update();

			if (!completed && IsCompleted)
			{
				completed = true;
				Completed?.Invoke(this);
			}
		}

		public void Predraw(SpriteBatch spriteBatch)
		{
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			if (world == null)
				return;

			var camera = ScreenManager.CurrentScreen.Camera;
			spriteBatch.End();
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, camera.GetTransformation(Graphics.GraphicsDevice));
			world.Draw(spriteBatch);
			spriteBatch.End();
			spriteBatch.Begin();
		}
	}
}
