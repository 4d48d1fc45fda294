/*
 * Gives each atlas name a field: list holds every name in order, and each readonly field copies
 * the entry at its index once, when the class is first used, so callers can loop over all atlases
 * or name one directly.
 */
namespace VelraRio
{
    static class Atlases
    {
        
        /// <summary>
        /// Static initialisers run in text order, so list must stay above the fields that index it.
        /// </summary>
        public static string[] list = new string[] {"Accumulator" , "Buoy" , "Buttons" , "Cube" , "Door" , "EnergyLightbulb" , "Extra" , "Lightbulb" , "Lighthouse" , "MainMenu" , "Objects" , "Preloader" , "Switch" , "WindFarm"  };
        public static readonly string Accumulator = list[0];
        public static readonly string Buoy = list[1];
        public static readonly string Buttons = list[2];
        public static readonly string Cube = list[3];
        public static readonly string Door = list[4];
        public static readonly string EnergyLightbulb = list[5];
        public static readonly string Extra = list[6];
        public static readonly string Lightbulb = list[7];
        public static readonly string Lighthouse = list[8];
        public static readonly string MainMenu = list[9];
        public static readonly string Objects = list[10];
        public static readonly string Preloader = list[11];
        public static readonly string Switch = list[12];
        public static readonly string WindFarm = list[13];

       
    }
}
