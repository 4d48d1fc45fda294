/*
 * Horizontal alignment choices: left, right or centre.
 */
namespace VelraRio
{
    public enum HorizontalAlignment
    {
        Left,
        Right,
        Center
    }
}
