/*
 * The two energy colours, Orange and Blue.
 */
namespace Light.Logic
{
    public enum EnergyType
    {
        Orange,

        Blue,

        Photon
    }
}
