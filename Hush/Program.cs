using System;
using System.Windows.Forms;

namespace Hush
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Run blocks on the message loop until FormHush closes, which ends the program.
            Application.Run(new FormHush());
        }
    }
}
