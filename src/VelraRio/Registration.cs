/*
 * Nine anchor points: left, right or centre, combined with up, centre or down.
 */
namespace VelraRio
{
	public enum Registration
	{
		LeftUp,
		LeftCenter,
		LeftDown,

		RightUp,
		RightDown,
		RightCenter,

		Center,
		CenterDown,
		CenterUp

	}
}
