/*
 * A button whose hit test maps the pointer to a grid cell and accepts it only when that cell
 * equals the button's Index.
 */
using System;
using VelraRio.Controls;
using Light.LightEngine.Logic;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;

namespace Light.Logic
{
	public class IsometricButton : SimpleButton
	{
		public Index Index { get; set; }

		protected override bool IsIntersects(Point position)
		{
			return WorldObject.GetIndex (position.ToVector2 ()) == Index ;
		}
	}
}
