// Stand-in for OpenNETCF.Windows.Forms.Application2 of OpenNETCF's Smart Device Framework, which no
// package registry serves. Only the member WifiLocations calls is here.
namespace OpenNETCF.Windows.Forms
{
    public static class Application2
    {
        /// <summary>
        /// Ends the program's message loop, as the device's own Application2 loop ends on Exit.
        /// </summary>
        public static void Exit()
        {
            System.Windows.Forms.Application.Exit();
        }
    }
}
