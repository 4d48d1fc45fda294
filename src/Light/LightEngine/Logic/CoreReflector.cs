/*
 * Represents a reflector as a segment between two end points, with optical settings, an optional
 * linked reflector and the sources hitting it. The ends are read and set as vertices 0 and 1.
 */
using Light.Logic;

using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
    public class CoreReflector : CoreWorldObject
    {
        public bool isReflecting;
        public float absorption;

        public float opacity = 1f; //непрозрачность?

        public Vector2 startCoordinates;
        public Vector2 endCoordinates;

        public float InboundRefractiveIndex = 1f;
        public float OutboundRefractiveIndex = 1f;

        public CoreReflector port;

        public List<CoreSource> reflectedSources = new List<CoreSource>();

        public override List<Vector2> verticles
        {
            get
            {
                // Builds a new list on each read, so editing the list does not move the segment;
                // use SetVerticle for that.
                return new List<Vector2> { startCoordinates, endCoordinates };
            }
        }

        public override void SetVerticle(Vector2 value, int index)
        {
            switch (index)
            {
                case 0: //если первая
                    startCoordinates = value;
                    break;
                case 1: //если вторая
                    endCoordinates = value;
                    break;
            }
        }
    }
}
