/*
 * Returns -1 for negative values and 1 otherwise, including zero and NaN.
 */
namespace VelraRio.Tools
{
    public static class Sign
    {
        public static float Get (float value)
        {
            return (value < 0) ? -1 : 1;
        }
    }
}
