/*
 * Runs a reflector's update: StartReflect and StopReflect fire when isReflecting flips. On every
 * update while reflecting, it works out for each source in reflectedSources how much energy is
 * absorbed and trims that source's power. It then raises Reflecting with the sources and their
 * lost energies in matching order.
 */
using Light.LightEngine.Logic;
using Light.Logic;

using System;
using System.Collections.Generic;

namespace Light.LightEngine.Shell
{
    public class Reflector : Light.LightEngine.Logic.CoreReflector
    {
        private bool reflect = false;

        public override void Update()
        {
            if (isReflecting)
            {
                if (!reflect)
                {
                    reflect = true;
                    StartReflect?.Invoke(this);
                }

                // Both lists are rebuilt each update and index-aligned: lostEnergies[n] belongs to
                // reflectedSources[n].
                List<Light.Logic.Energy> lostEnergies = new List<Light.Logic.Energy>();
                List<CoreSource> reflectedSources = new List<CoreSource>();
                foreach (var reflectedSource in this.reflectedSources)
                {
                    double newAccumulation = 0.0;

                    //в данном блоке кода из-за отсутствия отражающей способности (absorption == 0) не будут отняты ни мощности, ни Накопительные элементы циклов самого источника отражения
                    if (absorption != 0)
                        if (reflectedSource is EnergyPiece && ((EnergyPiece)reflectedSource).NeedRemove)
                        {
                            // A piece flagged for removal gives up all of its power.
                            newAccumulation += reflectedSource.Power.ToAccumulation();
                            reflectedSource.Power = 0;
                        }
                        else if (reflectedSource.segments.Count >= 2)
                        {
                            // Otherwise power is cut to the rounded length of the beam's polyline;
                            // e.g. power 50 with segments totalling 37.4 gives a length of 37 and
                            // a loss of 13, which becomes 1.3 accumulation while k is 10.
                            double totalLength = 0;
                            for (int i = 1; i < reflectedSource.segments.Count; i++)
                                totalLength += Microsoft.Xna.Framework.Vector2.Distance(reflectedSource.segments[i - 1].point, reflectedSource.segments[i].point);
                            totalLength = Math.Round(totalLength);

                            double decreasedPower = reflectedSource.Power - totalLength;
                            // For a child beam the loss is taken from the parent's power instead,
                            // and the child's own power is left as it is.
                            if (reflectedSource.ParentSource != null)
                                reflectedSource.ParentSource.Power -= decreasedPower;
                            else
                                reflectedSource.Power = totalLength;

                            newAccumulation += decreasedPower.ToAccumulation();
                        }

                    // The energy type follows the piece, or is Photon for a plain source.
                    Light.Logic.Energy newEnergy = new Light.Logic.Energy(newAccumulation, reflectedSource is EnergyPiece ? ((Light.Logic.EnergyPiece)reflectedSource).EnergyType : Light.Logic.EnergyType.Photon);
                    lostEnergies.Add(newEnergy);

                    reflectedSources.Add(reflectedSource);
                }
                Reflecting?.Invoke(this, reflectedSources, lostEnergies);
            }
            else
            {
                if (reflect)
                {
                    reflect = false;
                    StopReflect?.Invoke(this);
                }
            }
        }

        public event StartStopReflectingHandler StartReflect = (a) => { };
        public event ReflectingHandler Reflecting = (a, b, c) => { };
        public event StartStopReflectingHandler StopReflect = (a) => { };
        public delegate void ReflectingHandler(Reflector sender, List<CoreSource> sources, List<Light.Logic.Energy> lostEnergies);
        public delegate void StartStopReflectingHandler(Reflector sender);
    }
}
