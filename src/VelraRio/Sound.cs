/*
 * Names every sound effect: list stores the exact strings in case-insensitive alphabetical order,
 * and each readonly field copies one entry by index, from 0 to 19.
 */
namespace VelraRio
{
    static class Sound
    {
        
        /// <summary>
        /// The strings keep their spaces, hyphens and mixed case exactly as written; only the field
        /// names are changed so they are valid identifiers.
        /// </summary>
        public static string[] list = new string[] {"bell_tone_or_idea_accent_performed_on_xylophone" , "Click" , "Error" , "FPC Ice Crack" , "lightbulb_down" , "lightbulb_up" , "LOOP" , "mirror" , "popup_hide" , "popup_show" , "portal" , "SizzlerB-Intermed-540_hifi" , "switch-oven-light-click_GkE7ZdNO" , "switch_hover" , "switch_out" , "toggle" , "up" , "WavLibraryNet_ExitTone29" , "WavLibraryNet_ExitTone31" , "windfarm_working"  };
        public static readonly string bell_tone_or_idea_accent_performed_on_xylophone = list[0];
        public static readonly string Click = list[1];
        public static readonly string Error = list[2];
        /// <summary>
        /// Spaces in the stored name become underscores in the field name, so FPC_Ice_Crack holds
        /// the string with spaces.
        /// </summary>
        public static readonly string FPC_Ice_Crack = list[3];
        public static readonly string lightbulb_down = list[4];
        public static readonly string lightbulb_up = list[5];
        public static readonly string LOOP = list[6];
        public static readonly string mirror = list[7];
        public static readonly string popup_hide = list[8];
        public static readonly string popup_show = list[9];
        public static readonly string portal = list[10];
        public static readonly string SizzlerB_Intermed_540_hifi = list[11];
        /// <summary>
        /// Hyphens also become underscores in the field name, while the string keeps them.
        /// </summary>
        public static readonly string switch_oven_light_click_GkE7ZdNO = list[12];
        public static readonly string switch_hover = list[13];
        public static readonly string switch_out = list[14];
        public static readonly string toggle = list[15];
        public static readonly string up = list[16];
        public static readonly string WavLibraryNet_ExitTone29 = list[17];
        public static readonly string WavLibraryNet_ExitTone31 = list[18];
        /// <summary>
        /// windfarm_working, at index 19, is the last of the 20 entries.
        /// </summary>
        public static readonly string windfarm_working = list[19];

       
    }
}
