/*
 * Holds no state; its only member is an empty parameterless constructor.
 */
using VelraRio;
using Light.Logic.Abstract;
using Microsoft.Xna.Framework;
using Plugin.InAppBilling;

namespace Light.Logic
{
    class Controller
    {
        public Controller()
        {
        }
    }
}
