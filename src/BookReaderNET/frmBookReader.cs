/*
 * Hosts the book reader in a full-window WebView2 browser. The constructor shows a splash image
 * and status text, prepares the book data folder, and starts browser set-up without waiting for
 * it. InitializeBrowser maps a virtual host name onto the book data folder and opens its index
 * page. After each successful navigation, injected scripts add a close button and book menu, fill
 * the footer and reader name, and on the index page list installed books; each script is written
 * to a temporary file, read back, run and deleted. NavigationStarting treats nav.dll links as
 * commands and diverts .exe links to a download, and it resets NavigationCompletedCount, the
 * shared state that keeps per-page injection to one pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

using TelriLin;
using System.Runtime.Versioning;

// This gets rid of the WinForms base assignment warning
#pragma warning disable CS8618

namespace BookReaderNET
{
    public partial class frmBookReader : Form
    {
        bool IsBrowserCreated = false;
        /// <summary>
        /// True until the first NavigationCompleted, successful or not, which swaps the splash logo
        /// and status label for the browser.
        /// </summary>
        bool FirstNav = true;
        /// <summary>
        /// Counts NavigationCompleted events since NavigationStarting last reset it to 0. The
        /// completed handler is attached both in the designer and in InitializeBrowser, so it can
        /// run twice for one navigation. The checks for a count of 1 limit per-page injection to
        /// the first run.
        /// </summary>
        int NavigationCompletedCount = 0; 

        /// <summary>
        /// Any exception in these steps is swallowed by the catch below, and every step after the
        /// throwing one is skipped. For example, if the splash image file is absent, new Bitmap
        /// throws and browser set-up never starts.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public frmBookReader()
        { 
            try
            {
                InitializeComponent();

                BookReaderData BRData = new();
                // Setup mode is recognised only when the token at index 1 is exactly /setup; the
                // match is case-sensitive and later tokens are ignored.
                string[] AppArgs = BRData.ReturnCommandLine();

                //Check to see if we need to open it in setup mode
                if (AppArgs.Length > 1)
                {
                    if (AppArgs[1] == "/setup")
                    {
                        // Setup mode keeps the window minimized while the folder work runs.
                        this.WindowState = FormWindowState.Minimized;
                    }
                }

                // Show the splash screen
                string SplashScreenPath = Path.Combine(Application.StartupPath, "Books", "assets", "images", "rs-logo-1080p.png");
                // One Bitmap is shared by the picture box and the form background, so neither may
                // dispose it while the other still uses it.
                Image imgSplash = new Bitmap(SplashScreenPath);
                pbxLogo.Image = imgSplash;

                // Fill the form with the logo
                pbxLogo.Dock = DockStyle.Fill;

                // These colours match the status label on the splash form, white text on dark
                // blue.
                lblStatus.ForeColor = Color.White;
                lblStatus.BackColor = Color.FromArgb(255, 0, 30, 80);
                // The logo is brought forward first and the label after it, so the label ends up
                // on top of the logo, and both sit above the still hidden browser.
                pbxLogo.BringToFront();
                lblStatus.BringToFront();
                this.BackgroundImage = imgSplash;
                // Pumps pending messages so the splash state can paint before the folder work
                // blocks the UI thread.
                Application.DoEvents();

                if (AppArgs.Length > 1)
                { 
                    if (AppArgs[1] == "/setup")
                    {
                        ChangeStatusLabel("Running First Time Setup...");
                        // In setup mode the folder is created with true here and then again with
                        // false below; only BookReaderData decides what the flag changes.
                        BRData.CreateBookDataFolder(true);
                    }
                }

                ChangeStatusLabel("Checking Book Folder...");
                BRData.CreateBookDataFolder(false);

                // The status text for the browser step depends on the mode: setup text when /setup
                // is given, browser text otherwise.
                if (AppArgs.Length > 1)
                {
                    if (AppArgs[1] == "/setup")
                    {
                        ChangeStatusLabel("Running First Time Setup...");
                    }
                }
                else
                {
                    ChangeStatusLabel("Initializing Browser Data...");
                }
                    
                // InitializeAsync awaits InitializeBrowser before its default-environment call, so
                // the two cannot race. It is not awaited here: it runs to its first await and
                // finishes later on the UI thread, so the browser is not ready when the next lines run.
                InitializeAsync();
                // This flag is set as soon as set-up has been started, before the browser is
                // ready.
                IsBrowserCreated = true;

                if (AppArgs.Length > 1)
                {
                    // Exit is requested right after browser set-up is started, without waiting for
                    // it to finish.
                    if (AppArgs[1] == "/setup")
                    {
                        // Exit because we are done with setup
                        Application.Exit();
                    }
                }
            }
            catch
            {
                // Ignore error
            }
        }

        /// <summary>
        /// Every status change pumps messages so the label repaints while the constructor's
        /// synchronous work holds the UI thread.
        /// </summary>
        private void ChangeStatusLabel(string text)
        {
            lblStatus.Text = text;
            Application.DoEvents();
        }

        private async void InitializeBookReaderName()
        {
            JavaScript JS = new();

            Version AppVersion = new(Application.ProductVersion);
            String BRName = Application.ProductName + " v" + AppVersion.Major.ToString() + "." + AppVersion.Minor.ToString() + "." + AppVersion.Build.ToString();

            // The script goes through a temporary file and is read back before it runs; the file
            // is deleted only after ExecuteScriptAsync completes. The footer, book list and
            // per-navigation methods follow the same pattern.
            string JSTempFileLocation = JS.GetJSTemporaryFileName(); 
            using (StreamWriter JSOutput = new(JSTempFileLocation))
            {
                JSOutput.WriteLine(JS.GetJSDocumentReadyOpener());
                JSOutput.WriteLine(JS.SetJSClassItem("book-reader-name",BRName));
                JSOutput.Write(JS.GetJSDocumentReadyCloser());
                JSOutput.Close();
            }

            string JSTempFileContents = JS.GetJSFileContents(JSTempFileLocation);
            await wwwBookReader.CoreWebView2.ExecuteScriptAsync(JSTempFileContents);
            JS.DeleteJSFile(JSTempFileLocation);
        }

        /// <summary>
        /// A script is built on every navigation, but its body is empty unless
        /// NavigationCompletedCount is 1. So only the first completion handled for a page adds the
        /// close button and the book menu.
        /// </summary>
        private async void InitializeBookReaderSystem()
        { 
            // Called on EVERY navigation. DONT forget that.
            JavaScript JS = new();
            string JSTempFileLocation = JS.GetJSTemporaryFileName();
            bool BookMenuCreated = false;
            BookReaderData BookData = new();

            using (StreamWriter JSOutput = new(JSTempFileLocation)) 
            {
                JSOutput.WriteLine(JS.GetJSDocumentReadyOpener());

                if (NavigationCompletedCount == 1)
                {
                    string[] pieces = wwwBookReader.Source.ToString().Split('/');
                    string BookMenu = "";
                    // Quotes are written as \" so the HTML can sit inside the double-quoted jQuery
                    // append string below. The link targets nav.dll?file=exit, which
                    // NavigationStarting turns into a Close call.
                    string CloseButton = "<section class=\\\"btn-toolbar text-left\\\" role=\\\"toolbar\\\" aria-label=\\\"Window Controls\\\">";
                    CloseButton += "<section class=\\\"btn-group me-2\\\" role=\\\"group\\\" aria-label=\\\"Close Button Group\\\">";
                    CloseButton += "<a href=\\\"/nav.dll?file=exit\\\" class=\\\"btn btn-danger\\\" title=\\\"Close\\\"><i class=\\\"fa-duotone fa-window-close\\\" aria-label=\\\"Close Window\\\"></i>";
                    CloseButton += "</a></section></section>";

                    // Read the book menu if it exists
                    if (pieces[pieces.Length-1].Contains(".html") || pieces[pieces.Length - 1].Contains(".php"))
                    {
                        if (System.IO.File.Exists(BookData.ReturnBookDataFolder() + "\\book-menu.rbm"))
                        {
                            BookMenu = System.IO.File.ReadAllText(BookData.ReturnBookDataFolder() + "\\book-menu.rbm");
                            // Line breaks become spaces so the menu text stays on one line of the
                            // generated script.
                            BookMenu = BookMenu.Replace(System.Environment.NewLine, " ");
                            BookMenuCreated = true;
                        }
                    }
                    // Must be the new RACHEL ROMs
                    else if (pieces[3] == "rachel")
                    {
                        if (System.IO.File.Exists(BookData.ReturnBookDataFolder() + "\\" + pieces[3] + "\\" + pieces[4] + "\\book-menu.rbm"))
                        {
                            BookMenu = System.IO.File.ReadAllText(BookData.ReturnBookDataFolder() + "\\" + pieces[3] + "\\" + pieces[4] + "\\book-menu.rbm");
                            BookMenu = BookMenu.Replace(System.Environment.NewLine, " ");
                            BookMenuCreated = true;
                        }
                    }
                    // Or a Book
                    else
                    {
                        if (System.IO.File.Exists(BookData.ReturnBookDataFolder() + "\\" + pieces[3] + "\\book-menu.rbm"))
                        {
                            BookMenu = System.IO.File.ReadAllText(BookData.ReturnBookDataFolder() + "\\" + pieces[3] + "\\book-menu.rbm");
                            BookMenu = BookMenu.Replace(System.Environment.NewLine, " ");
                            BookMenuCreated = true;
                        }
                    }

                    // Append the Close Button to the end of the Navigation Bar
                    string Menu = "$(\"#navMenuBar\").append(\"" + CloseButton + "\");";
                    JSOutput.WriteLine(Menu);

                    if (BookMenuCreated)
                    {
                        // The menu goes at the start of the storyMenuBar list, and its script line
                        // comes after the close-button line.
                        JSOutput.WriteLine(JS.SetHTMLToSelector("afterbegin", "storyMenuBar ul", BookMenu));
                    }
                }
                
                JSOutput.Write(JS.GetJSDocumentReadyCloser());
                JSOutput.Close();
            }


            string JSTempFileContents = JS.GetJSFileContents(JSTempFileLocation);
            await wwwBookReader.CoreWebView2.ExecuteScriptAsync(JSTempFileContents);
            JS.DeleteJSFile(JSTempFileLocation);
        }

        /// <summary>
        /// Fills the element with id copytag with a notice whose year range ends at the current
        /// year from the local clock, followed by CompanyName. The empty span in it is filled later
        /// by InitializeBookReaderName.
        /// </summary>
        private async void InitializeFooter()
        {
            JavaScript JS = new();

            string CurrentYear = DateTime.Now.Year.ToString();
            string JSTempFileLocation = JS.GetJSTemporaryFileName();
            string CopyrightHTML = "<span class=\\\"book-reader-name\\\"></span> is &copy; 1997 &mdash; " + CurrentYear + " " + Application.CompanyName +
                            ". Some rights reserved. Please see license terms inside of individual books for more information.";

            using (StreamWriter JSOutput = new(JSTempFileLocation))
            { 
                JSOutput.WriteLine(JS.GetJSDocumentReadyOpener());
                JSOutput.WriteLine(JS.SetJSIDHTML("copytag", CopyrightHTML));
                JSOutput.Write(JS.GetJSDocumentReadyCloser());
                JSOutput.Close();
            }

            string JSTempFileContents = JS.GetJSFileContents(JSTempFileLocation);
            await wwwBookReader.CoreWebView2.ExecuteScriptAsync(JSTempFileContents);
            JS.DeleteJSFile(JSTempFileLocation);
        }

        private async void InitializeBookList()
        {
            JavaScript JS = new();
            string JSTempFileLocation = JS.GetJSTemporaryFileName();
            BookReaderData BookData = new();
            // Only direct subdirectories of the data folder are scanned; files lying in the folder
            // itself are not read here.
            string[] BookFolders = Directory.GetDirectories(BookData.ReturnBookDataFolder());

            string JSTempFileContents = "";

            using (StreamWriter JSOutput = new(JSTempFileLocation))
            {
                // used to read the contents of the book-data.rbi file
                string RBI = "";
                // used to concatenate the list of RBI files for output to the JS virtual file
                string BookDataRBI = "";
                string BookHeading = "";

                JSOutput.WriteLine(JS.GetJSDocumentReadyOpener());

                // Exactly one subdirectory gives the no-books heading and two or more give the
                // installed-books heading, so a single subdirectory does not count as a book. With
                // none, the header is set to an empty string.
                if (BookFolders.Length == 1)
                {
                    BookHeading += "<h2 class=\\\"text-warning border-bottom border-warning\\\">";
                    BookHeading += "<i class=\\\"fa-duotone fa-exclamation-triangle me-2\\\" aria-hidden=\\\"true\\\"></i>";
                    BookHeading += "No Installed Books Found</h2>";
                    BookHeading += "<p><span class=\\\"book-reader-name\\\"></span> has detected that no books are installed on your system. ";
                    BookHeading += "<a href=\\\"/nav.dll?help=update\\\"><i class=\\\"fa-duotone fa-cloud-download-alt me-1\\\" aria-hidden=\\\"true\\\"></i>" +
                                    "Get More Books</a> from the collection</p>";
                }
                
                if (BookFolders.Length > 1)
                {
                    BookHeading += "<h2 class=\\\"text-info border-bottom border-info\\\">";
                    BookHeading += "<i class=\\\"fa-duotone fa-book-reader me-2\\\" aria-hidden=\\\"true\\\"></i>";
                    BookHeading += "Installed Books</h2>";
                    BookHeading += "<p><span class=\\\"book-reader-name\\\"></span> has detected the following books on your system. ";
                    BookHeading += "<a href=\\\"/nav.dll?help=update\\\"><i class=\\\"fa-duotone fa-cloud-download-alt me-1\\\" aria-hidden=\\\"true\\\"></i>" +
                                    "Get More Books</a> from the collection</p>";
                }

                // Now loop through each folder
                // Each folder may have a book-data.rbi file
                for (int i = 0; i < BookFolders.Length; i++)
                {
                    // For each folder, rachel-1, rachel-2 and the folder root are read in that
                    // order and every file found is appended. Folders follow the order
                    // Directory.GetDirectories returns, which is not guaranteed to be sorted.
                    if (File.Exists(BookFolders[i] + "\\rachel-1\\book-data.rbi"))
                    {
                        RBI = File.ReadAllText(BookFolders[i] + "\\rachel-1\\book-data.rbi");
                        RBI = RBI.Replace(System.Environment.NewLine, " ");
                        BookDataRBI += RBI;
                    }

                    if (File.Exists(BookFolders[i] + "\\rachel-2\\book-data.rbi"))
                    {
                        RBI = File.ReadAllText(BookFolders[i] + "\\rachel-2\\book-data.rbi");
                        RBI = RBI.Replace(System.Environment.NewLine, " ");
                        BookDataRBI += RBI;
                    }

                    if (File.Exists(BookFolders[i] + "\\book-data.rbi"))
                    {
                        RBI = File.ReadAllText(BookFolders[i] + "\\book-data.rbi");
                        RBI = RBI.Replace(System.Environment.NewLine, " ");
                        BookDataRBI += RBI;
                    }
                }

                // The header and the list are written even when empty, so both elements are always
                // overwritten on the index page.
                JSOutput.WriteLine(JS.SetJSIDHTML("book-list-header", BookHeading));
                JSOutput.WriteLine(JS.SetJSIDHTML("book-list", BookDataRBI));

                JSOutput.Write(JS.GetJSDocumentReadyCloser());
                JSOutput.Close();

            }
            
            JSTempFileContents = JS.GetJSFileContents(JSTempFileLocation);
            await wwwBookReader.CoreWebView2.ExecuteScriptAsync(JSTempFileContents);
            JS.DeleteJSFile(JSTempFileLocation);
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The window title follows the page title plus a fixed suffix; this handler is attached in
        /// InitializeBrowser.
        /// </summary>
        private void CoreWebView2_DocumentTitleChanged(object sender, object e)
        {
            this.Text = wwwBookReader.CoreWebView2.DocumentTitle + " - RentaNo Book Reader";
        }

        private void wwwBookReader_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
            String uri = args.TryGetWebMessageAsString();
        }
        
        /// <summary>
        /// Runs before each navigation, both those started by Navigate in this class and links
        /// clicked in the page.
        /// </summary>
        private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            String strCurrentWebsite;
            String MyDocsFolder;

            // The count is reset here so that the completion events for this navigation count 1,
            // 2, matching the checks in NavigationCompleted.
            NavigationCompletedCount = 0;

            // Get Current Website
            strCurrentWebsite = wwwBookReader.Source.ToString();

            // If we ARE browsing the rachel ROMs we may need to change 
            // the file references manually because HTTP fails for an unknown reason.
            // The blank start page has no path piece to check.
            if (strCurrentWebsite != null && strCurrentWebsite.Split('/').Length > 3)
            { 
                // The segment is lowercased here, unlike the case-sensitive "rachel" check in
                // InitializeBookReaderSystem.
                if (strCurrentWebsite.Split('/')[3].ToLower() == "rachel")
                {
                    MyDocsFolder = ReturnVirtualWeb() + "\\";
                }
            }

            if (e.Uri.ToString().Contains("nav.dll"))
            {
                string UserCommand = e.Uri.ToString().Split('?')[1];
                string commandType = UserCommand.Split('=')[0];
                string commandValue = UserCommand.Split('=')[1];

                switch (commandType)
                {
                    case "file":
                        switch (commandValue)
                        {
                            case "exit":
                                // Close raises FormClosing, which asks the user to confirm; the
                                // nav.dll navigation is canceled whatever the answer.
                                this.Close();
                                e.Cancel = true;
                                break;
                        }
                        break;

                    case "help":
                        switch (commandValue)
                        {
                            case "update":
                                // This opens the book download site; the nav.dll navigation itself
                                // is not canceled here.
                                wwwBookReader.CoreWebView2.Navigate("https://rentano.com/products/books/content/book-download.php");
                                break;
                        }
                        break;

                    case "go":
                        switch (commandValue)
                        {
                            case "characters":
                                break;
                            case "home":
                                // Returns to the index page on the virtual host, where
                                // NavigationCompleted adds the book list again.
                                wwwBookReader.CoreWebView2.Navigate(ReturnVirtualWeb() + "/index.html");
                                break;
                            case "license":
                                break;
                            case "locations":
                                break;
                            case "toc":
                                break;
                        }
                        break;
                    
                    case "delete":
                        // Both the raw value and the percent-decoded value must resolve strictly
                        // inside the book data folder. For example, ..%5C.. passes in its raw
                        // form, since it is one odd folder name, but its decoded form ..\.. leaves
                        // the folder, so the request is refused.
                        if (!IsInsideBookFolder(commandValue) || !IsInsideBookFolder(Uri.UnescapeDataString(commandValue)))
                        {
                            e.Cancel = true;
                            break;
                        }

                        // Display a confirmation prompt before deleting
                        DialogResult dlgConfirmDeletion = MessageBox.Show("Are you sure you want to remove " + commandValue + " from your system?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dlgConfirmDeletion == DialogResult.Yes)
                        {
                            // The undecoded value is passed to DeleteBook and shown in both
                            // messages.
                            BookInstaller BI = new BookInstaller();
                            BI.DeleteBook(commandValue);
                            MessageBox.Show(commandValue + " was successfully removed from your system.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        break;
                    
                    case "stop":
                        // stop cancels the navigation and does nothing else.
                        e.Cancel = true;
                        break;
                }
            }

            // Any URI containing .exe, a nav.dll command included, is canceled and its target
            // fetched instead.
            if (e.Uri.ToString().Contains(".exe"))
            {
                DownloadEXEFile(e.Uri.ToString());
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true only for a path strictly below the data folder. With base C:\Data\Books,
        /// "a" gives C:\Data\Books\a and passes, while "..\x" gives C:\Data\x and fails. A rooted
        /// name replaces the base in Path.Combine and is checked as given.
        /// </summary>
        private static bool IsInsideBookFolder(string BookName)
        {
            if (string.IsNullOrWhiteSpace(BookName))
            {
                return false;
            }

            string BaseFolder = new BookReaderData().ReturnBookDataFolder();
            // An empty data folder path falls back to the current directory.
            string BaseFull = Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(BaseFolder) ? "." : BaseFolder));
            string TargetFull = Path.TrimEndingDirectorySeparator(Path.GetFullPath(Path.Combine(BaseFull, BookName)));
            // Requiring a separator after the base rejects the base itself and siblings such as
            // Books2 next to Books; the comparison ignores case.
            return TargetFull.StartsWith(BaseFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private async void DownloadEXEFile(string URIPath)
        {
            
            string TempPath = Path.GetTempPath();

            // Get the file name only
            string[] filepieces = URIPath.Split('/');
            string FileName = filepieces[filepieces.Length - 1];

            HttpClient client = new();
            File.WriteAllBytes(Path.Combine(TempPath, FileName), await client.GetByteArrayAsync(URIPath));
        }

        private void WebView2Control_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
           
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The user data folder from BookReaderData holds the browser profile. CoreWebView2 is
        /// usable only after EnsureCoreWebView2Async completes, so every step below must stay after
        /// it.
        /// </summary>
        private async Task InitializeBrowser()
        {
            BookReaderData BRData = new BookReaderData();
            String UserDataFolderPath = BRData.ReturnUserDataFolder();
            String BookDataFolder = BRData.ReturnBookDataFolder();

            // Create the browser environment with the user data folder
            var env = await CoreWebView2Environment.CreateAsync(null, UserDataFolderPath);
            await wwwBookReader.EnsureCoreWebView2Async(env);

            // Add different events to pick act upon
            wwwBookReader.CoreWebView2.DocumentTitleChanged += CoreWebView2_DocumentTitleChanged;
            wwwBookReader.CoreWebView2.AddWebResourceRequestedFilter("*", Microsoft.Web.WebView2.Core.CoreWebView2WebResourceContext.Image);
            wwwBookReader.CoreWebView2.NavigationStarting += new EventHandler<CoreWebView2NavigationStartingEventArgs>(CoreWebView2_NavigationStarting);
            wwwBookReader.CoreWebView2.SourceChanged += new EventHandler<CoreWebView2SourceChangedEventArgs>(WebView2Control_SourceChanged);
            wwwBookReader.CoreWebView2.NavigationCompleted += new EventHandler<CoreWebView2NavigationCompletedEventArgs>(wwwBookReader_NavigationCompleted);
            // The events are attached before the first Navigate below, so the first navigation
            // reaches NavigationStarting and both completion handlers.
            wwwBookReader.CoreWebView2.WebMessageReceived += new EventHandler<CoreWebView2WebMessageReceivedEventArgs>(wwwBookReader_WebMessageReceived);

            // Set Up Virtual Host
            wwwBookReader.CoreWebView2.SetVirtualHostNameToFolderMapping(ReturnVirtualWeb(false), BookDataFolder, CoreWebView2HostResourceAccessKind.Allow);

            // Navigate to Index
            wwwBookReader.CoreWebView2.Navigate(ReturnVirtualWeb() + "/index.html");
        }

        private async void InitializeAsync()
        {
            await InitializeBrowser();
            await wwwBookReader.EnsureCoreWebView2Async();
        }

        /// <summary>
        /// Runs a script file's text as-is, without the document-ready wrapper the Initialize
        /// methods add, and leaves the file in place.
        /// </summary>
        private async void ExecuteScript(String JSFilename)
        {
            await wwwBookReader.CoreWebView2.ExecuteScriptAsync(System.IO.File.ReadAllText(JSFilename));
        }

        /// <summary>
        /// Each successful completion resubmits the per-navigation, footer and name scripts. The
        /// book list is added only when the source equals the index URL exactly, so a query or
        /// fragment after index.html skips it.
        /// </summary>
        private void wwwBookReader_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // The count rises before the success check, so a failed first completion still uses up
            // the count of 1.
            NavigationCompletedCount = NavigationCompletedCount + 1;
            if (e.IsSuccess == true)
            { 
                InitializeBookReaderSystem();

                // Inject Book List Javascript on first event
                if (wwwBookReader.Source.ToString() == ReturnVirtualWeb() + "/index.html" && NavigationCompletedCount == 1)
                {
                    InitializeBookList();
                }

                // Change latest Copyright year
                InitializeFooter();

                // Change Book Reader Name in footer
                InitializeBookReaderName();
            }

            // The browser is revealed on the first completion even if it failed, so the splash
            // never stays up once one navigation has ended.
            if (FirstNav == true)
            {
                this.wwwBookReader.Visible = true;
                this.FirstNav = false;
                lblStatus.Visible = false;
                pbxLogo.Visible = false;

                wwwBookReader.BringToFront();
            }
        }
        
        /// <summary>
        /// Without the scheme this is the bare host name that SetVirtualHostNameToFolderMapping
        /// takes. With it, it is the base for Navigate and for the source comparison in
        /// NavigationCompleted.
        /// </summary>
        private String ReturnVirtualWeb(Boolean WithHTTP = true)
        {
            if (WithHTTP == true)
            { 
                return @"https://books.rentano";
            }
            else
            {
                return @"books.rentano";
            }
        }

        /// <summary>
        /// Setup mode closes without asking; otherwise only Yes lets the close go ahead. If reading
        /// the command line or showing the dialog throws, the catch leaves Cancel as it arrived.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                BookReaderData BRD = new BookReaderData();
                string[] AppArgs = BRD.ReturnCommandLine();

                if (AppArgs.Length > 1 && AppArgs[1] == "/setup")
                {
                    e.Cancel = false;
                }
                else
                { 
                    if (MessageBox.Show("Are you sure you want to exit?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch
            {
                //ignored
            }
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
        }
    }
}
#pragma warning restore CS8618
