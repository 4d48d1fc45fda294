/*
 * Vertical alignment choices: top, bottom or centre.
 */
namespace VelraRio
{
    public enum VerticalAlignment
    {
        Top,
        Bottom,
        Center
    }
}
