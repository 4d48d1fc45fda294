/*
 * Holds an empty song name list, so looping over it does nothing.
 */
namespace VelraRio
{
    static class Songs
    {
        
        public static string[] list = new string[] {  };

       
    }
}
