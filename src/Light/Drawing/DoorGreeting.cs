/*
 * Hands out one of three localized greetings at random, so each call may return a different one.
 */
using VelraRio.Tools;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Light.Drawing
{
    public static class DoorGreeting
    {
        private static List<LocalizedString> greetings = new List<LocalizedString>()
        {
            LocalizedResources.Hello, LocalizedResources.Hey, LocalizedResources.Au
        };


        public static LocalizedString Get()
        {
            // Rand.Get(0, 3) supplies the index into the three-entry list.
            return greetings[Rand.Get(0, greetings.Count)];
        }
    }
}
