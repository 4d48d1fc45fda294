/*
 * Four spacing values, one per side, in top, right, bottom, left order; the two-argument
 * constructor copies top onto bottom and right onto left.
 */
namespace Light.Pages
{
    public struct Thickness
    {
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public float Left { get; set; }

        public Thickness(float top, float right, float bottom, float left)
        {
            Top = top;
            Right = right;
            Bottom = bottom;
            Left = left;
        }

        /// <summary>
        /// Thickness(3, 5) gives 3 on top and bottom and 5 on right and left.
        /// </summary>
        public Thickness(float top_bottom, float right_left)
        {
            Top = top_bottom;
            Right = right_left;
            Bottom = top_bottom;
            Left = right_left;
        }
    }
}
