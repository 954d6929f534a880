/*
 * Starts the application on an STA thread with the CPMUtility main window.
 */
using System;
using System.Windows.Forms;

namespace CPMUtility
{
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new CPMUtility());
        }
    }
}
