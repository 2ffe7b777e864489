using System;
using System.Threading;
using System.Windows.Forms;
using TelriLin;

namespace SplashExample
{
    /// <summary>
    /// Shows the TelriLin splash while a program loads, changing its status line at each step.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            frmSplash Splash = new();
            Splash.Show();

            foreach (string Step in new[] { "Reading settings...", "Loading books...", "Starting..." })
            {
                Splash.ChangeStatusLabel(Step);
                Console.WriteLine(Step);
                Thread.Sleep(1000);
            }

            Splash.Close();
        }
    }
}
