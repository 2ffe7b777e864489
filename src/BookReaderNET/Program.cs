/*
 * Starts the book reader window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace BookReaderNET
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmBookReader());
        }
    }
}
