/*
 * A world object drawn with a block sprite, whose reflectors are flagged permanently active from
 * construction.
 */
using Light.Drawing;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{
	public class Block : WorldObject
	{
		public Block():base(){
			IsPermanentlyActiveReflectors = true;
		}
		protected override DrawingSprite CreateSprite(){
			return new DrawingBlock ();
		}
	}
}
