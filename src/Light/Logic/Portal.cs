/*
 * Links a portal's four reflectors to the reflectors of a PortalExit through their port fields and
 * draws an energy-transfer effect between the two sprites. Reflector start and stop events keep a
 * count of reflectors that are currently reflecting. Each Update lets that count grow or fade the
 * effect, and sounds on the DrawingPortal follow the same events.
 */
using VelraRio.Controls;
using Light.Drawing;
using Light.Logic.Abstract;
using Light.LightEngine.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Logic
{
    public class Portal : WorldObject
    {

        private PortalExit exit = null;

        public PortalExit Exit
        {
            get
            {
                return exit;
            }
            set
            {
                exit = value;
                // Needs at least four reflectors here and on the exit.
                Reflector reflector_0 = reflectors[0];
                Reflector reflector_1 = reflectors[1];
                Reflector reflector_2 = reflectors[2];
                Reflector reflector_3 = reflectors[3];
                if (exit == null)
                {
                    reflector_3.port = null;
                    // A null exit clears every port.
                    reflector_0.port = reflector_1.port = reflector_2.port = null;
                    return;
                }
                // Each side is linked to the opposite index on the exit: 0↔2, 1↔3, 2→0, 3→1.
                reflector_0.port = exit.reflectors[2];
                reflector_1.port = exit.reflectors[3];
                reflector_2.port = exit.reflectors[0];
                reflector_3.port = exit.reflectors[1];
            }
        }

        public override bool IsPermanentlyActiveReflectors
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Number of reflectors currently reflecting: raised by StartReflect and lowered by
        /// StopReflect.
        /// </summary>
        private int active_reflectors = 0;

        private EnergyTransfer energyTransfer = new EnergyTransfer()
        {
            MIN_WAVE_ALPHA = 0.4f
        };

        public Portal() : base()
        {
        }

        /// <summary>
        /// Portal reflectors pass energy through, with zero absorption and opacity.
        /// </summary>
        protected override Reflector CreateReflector()
        {
            return new Reflector()
            {
                absorption = 0f,
                opacity = 0f
            };
        }

        protected override DrawingSprite CreateSprite()
        {
            return new DrawingPortal();
        }

        public override void AddInWorld(World world)
        {
            base.AddInWorld(world);
            // The event handlers are attached here rather than in the constructor, so counting
            // starts once the portal is in the world.
            foreach (var reflector in reflectors)
            {
                reflector.StartReflect += new Reflector.StartStopReflectingHandler(Reflector_StartReflect);
                reflector.StopReflect += new Reflector.StartStopReflectingHandler(Reflector_StopReflect);
            }
        }

        protected override void Reflector_StopReflect(Reflector sender)
        {
            base.Reflector_StopReflect(sender);
            active_reflectors--;
            ((DrawingPortal)sprite).StopSound();
        }

        protected override void Reflector_StartReflect(Reflector sender)
        {
            base.Reflector_StartReflect(sender);
            active_reflectors++;
            ((DrawingPortal)sprite).PlaySound();
        }

        public override void RemoveFromWorld()
        {
            base.RemoveFromWorld();
        }

        public override void Update()
        {
            base.Update();
            // While nothing reflects, alpha and amplitude shrink by 1.05 each update; otherwise
            // they grow by 1.6, so alpha 0.1 becomes 0.16, then 0.256. This runs even with no
            // exit.
            if (active_reflectors == 0)
            {
                energyTransfer.alpha /= 1.05f;
                energyTransfer.amp /= 1.05f;
            }
            else
            {
                energyTransfer.alpha *= 1.6f;
                energyTransfer.amp *= 1.6f;
            }
            if (exit == null)
            {
                return;
            }
            // The effect runs from the exit's sprite to this portal's sprite.
            energyTransfer.start = exit.sprite.Position;
            energyTransfer.end = sprite.Position;
            energyTransfer.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (exit == null)
            {
                return;
            }
            energyTransfer.Draw(spriteBatch);
        }

        public override void NextDraw(SpriteBatch spriteBatch)
        {
            base.NextDraw(spriteBatch);
        }

    }

}
