using Microsoft.Xna.Framework;

namespace VelraRio.Controls
{
	/// <summary>
	/// Input event arguments.
	/// </summary>
	public class InputEventArgs
	{
		public Point Position { get; set; }
		public int Id{ get; set; }
		public bool IsDown { get; set; }
	}
}
