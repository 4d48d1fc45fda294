/*
 * Pairs a hash string with the time string that goes with it.
 */
namespace Light
{
    public struct CustomHash
    {
        public string time;
        public string hash;
    }
}
