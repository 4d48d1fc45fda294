/*
 * Pairs a hash string with the time string that goes with it.
 */
namespace VelraRio
{
    public struct CustomHash
    {
        public string time;
        public string hash;
    }
}
