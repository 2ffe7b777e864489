using System;
using System.IO;
using System.Windows.Forms;

namespace TelriLin
{
    public class BookReaderData
    {
        /// <summary>
        /// The program's command line, with the program itself at index 0.
        /// </summary>
        public string[] ReturnCommandLine()
        {
            return Environment.GetCommandLineArgs();
        }

        /// <summary>
        /// The Books folder beside the program. Besides the books it holds index.html and assets.
        /// </summary>
        public string ReturnBookDataFolder()
        {
            return Path.Combine(Application.StartupPath, "Books");
        }

        /// <summary>
        /// The per-user folder for the browser's profile data.
        /// </summary>
        public string ReturnUserDataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.ProductName);
        }

        public void CreateBookDataFolder(bool FirstTimeSetup)
        {
            Directory.CreateDirectory(ReturnBookDataFolder());

            if (FirstTimeSetup)
            {
                Directory.CreateDirectory(ReturnUserDataFolder());
            }
        }
    }
}
