/*
 * Exposes an object's stored Energy and the most Energy it can hold.
 */
namespace Light.Logic.Abstract
{
    public interface IReceiver
    {
        Energy Accumulation { get; set; }

        Energy MaxAccumulation { get; set; }
    }
}
