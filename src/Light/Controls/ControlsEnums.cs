/*
 * Actions an interrupt panel can report, and a horizontal or vertical orientation.
 */
namespace Light.Controls
{
    public enum InterruptPanelAction
    {
        Restart,
        Menu,
        Next,
        Resume
    }

    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
