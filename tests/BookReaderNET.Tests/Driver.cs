// Test helper: the tests start this assembly as its own process, since Application.StartupPath (and
// so the Books folder) is taken from the running program. It joins frmBookReader as Program does,
// takes each argument in turn once the home page is loaded (an address to navigate to, or
// "delete:NAME" for BookInstaller.DeleteBook), then prints what the window shows and exits.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using TelriLin;

namespace BookReaderNET.Tests
{
    static class Driver
    {
        [STAThread]
        static void Main(string[] args)
        {
            frmBookReader form = new();
            T Field<T>(string name) => (T)typeof(frmBookReader).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            WebView2 web = Field<WebView2>("wwwBookReader");
            Queue<string> steps = new(args);
            int waited = 0;
            Timer timer = new() { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                if (web.Source.ToString() == "about:blank" && ++waited < 20) return;
                if (steps.Count == 0)
                {
                    Console.WriteLine("Title: " + form.Text);
                    Console.WriteLine("Source: " + web.Source);
                    Console.WriteLine("Browser: " + web.Visible + ", Logo: " + Field<PictureBox>("pbxLogo").Visible);
                    Environment.Exit(0);
                }

                string step = steps.Dequeue();
                if (step.StartsWith("delete:")) new BookInstaller().DeleteBook(step.Substring(7));
                else web.CoreWebView2.Navigate(step);
            };
            timer.Start();
            Application.Run(form);
        }
    }
}
