using System;
using System.Windows.Forms;

namespace ExplodeIt
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Runs the message loop until the game form closes.
            Application.Run(new ExplodeForm());
        }
    }
}
