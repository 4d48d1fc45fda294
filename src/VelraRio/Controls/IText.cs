/*
 * Objects that show text: the text string and the name of its font.
 */
namespace VelraRio.Controls
{
    public interface IText
    {
        string Font { get; set; }

        string Text { get; set; }
    }
}
