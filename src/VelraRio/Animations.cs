/*
 * Names every animation the game can look up: list keeps all 67 names in alphabetical order, at
 * indices 0 to 66, and each readonly field below takes the name at its own index. Each field name
 * matches its string exactly. Some names, such as Buoy, Cube, Door, Lightbulb, Lighthouse and
 * Switch, also appear in the atlas table, but the two arrays are separate and share nothing.
 */
namespace VelraRio
{
    static class Animations
    {
        
        /// <summary>
        /// list is public and not readonly, so its elements can be replaced at run time, while the
        /// readonly fields copied their strings during type initialisation and keep the old values.
        /// Inserting a name in its alphabetical place shifts every later index by one, so every
        /// field after it must be renumbered; adding a name at the end only needs one new field at
        /// index 67.
        /// </summary>
        public static string[] list = new string[] {"AccumulatorBackground" , "AccumulatorColoring" , "AccumulatorKey" , "Arrows" , "AttentionIcon" , "Buoy" , "BuoyBackground" , "BuoyHead" , "BuoyShadow" , "CheckIcon" , "Cloud" , "Cube" , "CubeBackground" , "Door" , "EnergyEfficientLightbulb" , "EnergyEfficientLightbulbBackground" , "EnergyEfficientLightbulbGlow" , "Floor" , "FloorBorder" , "FloorMovable" , "FloorShadow" , "HintIcon" , "Light" , "LightBlue" , "Lightbulb" , "LightbulbBackground" , "LightbulbGlow" , "LightbulbGlower" , "LightbulbHighLayer" , "Lighthouse" , "LighthouseBackground" , "LighthouseColoring" , "LighthouseHead" , "LighthouseHeadBlue" , "MainMenu_Cloud" , "MainMenu_Lighthouse" , "MainMenu_Logo" , "MenuButton" , "Mirror_0" , "Mirror_1" , "Mirror_2" , "Mirror_3" , "NextButton" , "OpenPackButton" , "PackLock" , "PauseButton" , "Portal" , "Preloader" , "QuestionButton" , "Recivier" , "RestartButton" , "ResumeButton" , "Separator" , "SeparatorArrows" , "SeparatorCircle" , "SeparatorGlow" , "ShareIcon" , "SoundOffButton" , "SoundOnButton" , "SquareIsometric" , "Star" , "Switch" , "Tower" , "Transformer" , "UnavailableIcon" , "WindFarmRotor" , "WindFarmStatic"  };
        /// <summary>
        /// Each field reads list by a hard-coded index, so the index decides which string it gets,
        /// not the field name.
        /// </summary>
        public static readonly string AccumulatorBackground = list[0];
        public static readonly string AccumulatorColoring = list[1];
        public static readonly string AccumulatorKey = list[2];
        public static readonly string Arrows = list[3];
        public static readonly string AttentionIcon = list[4];
        public static readonly string Buoy = list[5];
        public static readonly string BuoyBackground = list[6];
        public static readonly string BuoyHead = list[7];
        public static readonly string BuoyShadow = list[8];
        public static readonly string CheckIcon = list[9];
        public static readonly string Cloud = list[10];
        public static readonly string Cube = list[11];
        public static readonly string CubeBackground = list[12];
        public static readonly string Door = list[13];
        public static readonly string EnergyEfficientLightbulb = list[14];
        public static readonly string EnergyEfficientLightbulbBackground = list[15];
        public static readonly string EnergyEfficientLightbulbGlow = list[16];
        public static readonly string Floor = list[17];
        public static readonly string FloorBorder = list[18];
        public static readonly string FloorMovable = list[19];
        public static readonly string FloorShadow = list[20];
        public static readonly string HintIcon = list[21];
        /// <summary>
        /// Light and LightBlue, like LighthouseHead and LighthouseHeadBlue below, sit at
        /// neighbouring indices because each longer name sorts straight after its prefix.
        /// </summary>
        public static readonly string Light = list[22];
        public static readonly string LightBlue = list[23];
        public static readonly string Lightbulb = list[24];
        public static readonly string LightbulbBackground = list[25];
        public static readonly string LightbulbGlow = list[26];
        public static readonly string LightbulbGlower = list[27];
        public static readonly string LightbulbHighLayer = list[28];
        public static readonly string Lighthouse = list[29];
        public static readonly string LighthouseBackground = list[30];
        public static readonly string LighthouseColoring = list[31];
        public static readonly string LighthouseHead = list[32];
        public static readonly string LighthouseHeadBlue = list[33];
        /// <summary>
        /// The MainMenu_ names take indices 34 to 36, after every name that starts with L.
        /// </summary>
        public static readonly string MainMenu_Cloud = list[34];
        public static readonly string MainMenu_Lighthouse = list[35];
        public static readonly string MainMenu_Logo = list[36];
        public static readonly string MenuButton = list[37];
        /// <summary>
        /// The four mirror names fill the consecutive indices 38 to 41, so each numeric suffix
        /// equals its index minus 38.
        /// </summary>
        public static readonly string Mirror_0 = list[38];
        public static readonly string Mirror_1 = list[39];
        public static readonly string Mirror_2 = list[40];
        public static readonly string Mirror_3 = list[41];
        public static readonly string NextButton = list[42];
        public static readonly string OpenPackButton = list[43];
        public static readonly string PackLock = list[44];
        public static readonly string PauseButton = list[45];
        public static readonly string Portal = list[46];
        public static readonly string Preloader = list[47];
        public static readonly string QuestionButton = list[48];
        public static readonly string Recivier = list[49];
        public static readonly string RestartButton = list[50];
        public static readonly string ResumeButton = list[51];
        public static readonly string Separator = list[52];
        public static readonly string SeparatorArrows = list[53];
        public static readonly string SeparatorCircle = list[54];
        public static readonly string SeparatorGlow = list[55];
        public static readonly string ShareIcon = list[56];
        public static readonly string SoundOffButton = list[57];
        public static readonly string SoundOnButton = list[58];
        public static readonly string SquareIsometric = list[59];
        public static readonly string Star = list[60];
        public static readonly string Switch = list[61];
        public static readonly string Tower = list[62];
        public static readonly string Transformer = list[63];
        public static readonly string UnavailableIcon = list[64];
        public static readonly string WindFarmRotor = list[65];
        /// <summary>
        /// This field takes the last index, 66, one less than the 67 entries. An index past the end
        /// would throw while the class initialises, and after that every field of the class would
        /// be unusable.
        /// </summary>
        public static readonly string WindFarmStatic = list[66];

       
    }
}
