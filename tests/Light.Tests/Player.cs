// Plays the game screen's level as a person does: closes the level's notice, then follows a
// solution's steps: "hold i j F W" presses the object at
// (i, j) for F frames, "tap i j W" clicks it (the mirror on a floor), "wait i j W" only waits;
// each step then waits W frames.
using System.Linq;
using Light.Controls;
using Light.Logic;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Light.Pages;
using VelraRio.Controls;

namespace Light.Tests
{
	public static class Player
	{
		/// <summary>
		/// Where a person clicks the object: its cell's middle, or the middle of its picture.
		/// </summary>
		public static Vector2 Where(WorldObject target)
		{
			if (!(target.button is IsometricButton))
				return GameFixture.OnScreen(target.button);
			var cell = target.position + new Vector2(0, WorldObject.SQUARE_HEIGHT / 2);
			return Vector2.Transform(cell, target.button.Camera.GetTransformation(VelraRio.Graphics.GraphicsDevice));
		}

		public static void Play(GameActionScreen screen, string solution)
		{
			var level = GameFixture.Field<Level>(screen, "level");
			if (GameFixture.Field<InterruptPanel>(screen, "interruptPanel") is NoticeView notice)
				GameFixture.Tap(GameFixture.Field<StyledButton>(notice, "closeButton"));
			foreach (var step in solution.Split(';').Select(x => x.Trim().Split(' ')))
			{
				var target = level.world.GetObject(int.Parse(step[2]), int.Parse(step[1]));
				if (target is Floor floor && floor.HasMovableElement)
					target = floor.MovableElement;
				if (step[0] == "hold")
					GameFixture.Hold(Where(target), int.Parse(step[3]));
				else if (step[0] == "tap")
					GameFixture.Tap(Where(target));
				GameFixture.Frames(int.Parse(step[step.Length - 1]));
			}
		}
	}
}
