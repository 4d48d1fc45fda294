/*
 * Holds an empty shader name list; its Length is zero.
 */
namespace VelraRio
{
    static class Shaders
    {
        
        public static string[] list = new string[] {  };

       
    }
}
