using System;
using System.Windows.Forms;

namespace net.ralvarix.StirlingWeather.WM6
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Runs the message loop until FrmMain closes, which ends the application.
            Application.Run(new FrmMain());
        }
    }
}
