/*
 * Holds the two font names; each field copies its entry from list by index.
 */
namespace VelraRio
{
    static class Fonts
    {
        
        public static string[] list = new string[] {"OpenSans_Bold" , "OpenSans_Light"  };
        public static readonly string OpenSans_Bold = list[0];
        public static readonly string OpenSans_Light = list[1];

       
    }
}
