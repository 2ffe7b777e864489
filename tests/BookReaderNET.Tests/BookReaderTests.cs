/*
 * Runs the book reader end to end. Run starts a built program as a child process whose temporary
 * and per-user data folders point into Root, waits up to a minute, and returns everything it
 * printed. Each test then asserts on those lines: the browser control's Loaded, Stopped and Script
 * entries, and the Title, Source and Browser lines that Driver prints last. Tests that add or
 * remove books first call CopyProgram and run the copy, so the shared build folder stays
 * unchanged. xUnit builds a new instance for each test, so every test gets its own Root, which
 * Dispose removes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TelriLin;
using Xunit;

namespace BookReaderNET.Tests
{
    /// <summary>
    /// Each test runs the program (or Driver.cs) under Mono as its own process, with its temporary
    /// and per-user data folders under Root, and reads the WebView2 stand-in's log it prints.
    /// </summary>
    public class BookReaderTests : IDisposable
    {
        /// <summary>
        /// The test assembly's folder: Run starts programs from it, and CopyProgram copies it
        /// whole.
        /// </summary>
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
        readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            // The check is needed because a test that never calls Run or CopyProgram leaves Root
            // uncreated, and Directory.Delete would throw on a missing folder.
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        string Run(string folder, string program, params string[] args)
        {
            // Each argument is wrapped in double quotes so that one with spaces stays one
            // argument; for args "a b" and "c" the line is mono "path" "a b" "c".
            ProcessStartInfo start = new("mono", "\"" + Path.Combine(folder, program) + "\"" + string.Concat(args.Select(arg => " \"" + arg + "\"")))
            {
                // Redirecting standard output requires UseShellExecute to be false; Process.Start
                // throws otherwise.
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The folder is created before the child starts, because the child takes its temporary
            // path from TMPDIR; ExeLinkIsDownloadedToTheTemporaryFolderAndNotOpened then looks for
            // the download in Root/tmp.
            start.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(Root, "tmp")).FullName;
            // Under Mono, LocalApplicationData comes from XDG_DATA_HOME, so ReturnUserDataFolder
            // gives Root/data/BookReaderNET, which SetupCreatesTheFoldersAndExits checks.
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Root, "data");
            using Process process = Process.Start(start);
            // Reading starts before the wait because a child that fills the output pipe would
            // block, and WaitForExit would then run out its full minute.
            Task<string> output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(60000))
            {
                process.Kill();
                // After Kill the output stream ends, so output.Result completes and the failure
                // message shows what the program printed before it hung.
                Assert.Fail("The program did not exit: " + output.Result);
            }
            return output.Result;
        }

        /// <summary>A copy of the program's folder, Books included, to change the books in.</summary>
        string CopyProgram()
        {
            string folder = Path.Combine(Root, "app");
            foreach (string file in Directory.GetFiles(Here, "*", SearchOption.AllDirectories))
            {
                // The path relative to Here is appended to the new folder; with Here "/x/bin/" and
                // file "/x/bin/Books/index.html", the target is folder + "/Books/index.html".
                string target = folder + file.Substring(Here.TrimEnd('/').Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // File.Copy throws if the target exists, so CopyProgram can run only once per
                // test, into that test's fresh Root.
                File.Copy(file, target);
            }
            return folder;
        }

        [Fact]
        public void StartsOnTheHomePageAndSwapsTheSplashForTheBrowser()
        {
            // With no arguments, Driver only waits for the home page and then prints what the
            // window shows.
            string log = Run(Here, "BookReaderNET.Tests.exe");

            Assert.Contains("Loaded: https://books.rentano/index.html", log);
            Assert.DoesNotContain("Handler error", log);
            Assert.Contains("Title: Home - RentaNo Book Reader", log);
            Assert.Contains("Browser: True, Logo: False", log);
            Assert.Contains("No Installed Books Found", log);
        }

        [Fact]
        public void SetupCreatesTheFoldersAndExits()
        {
            Run(Here, "BookReaderNET.exe", "/setup");

            Assert.True(Directory.Exists(Path.Combine(Root, "data", "BookReaderNET")));
        }

        [Fact]
        public void HomePageListsEachBookWithTheMenuBarAndFooter()
        {
            // Books are written into a copy, since writing them into Here would make the other
            // tests see installed books instead of "No Installed Books Found".
            string books = Path.Combine(CopyProgram(), "Books");
            Directory.CreateDirectory(Path.Combine(books, "alpha", "rachel-1"));
            Directory.CreateDirectory(Path.Combine(books, "alpha", "rachel-2"));
            Directory.CreateDirectory(Path.Combine(books, "beta"));
            File.WriteAllText(Path.Combine(books, "alpha", "rachel-1", "book-data.rbi"), "<p>Alpha one</p>");
            File.WriteAllText(Path.Combine(books, "alpha", "rachel-2", "book-data.rbi"), "<p>Alpha two</p>");
            File.WriteAllText(Path.Combine(books, "beta", "book-data.rbi"), "<p>Beta</p>");
            File.WriteAllText(Path.Combine(books, "book-menu.rbm"), "<li>Chapter 1</li>");

            // The folder above the copied Books folder is the copied program folder.
            string log = Run(Path.GetDirectoryName(books), "BookReaderNET.Tests.exe");

            Assert.Contains("Installed Books</h2>", log);
            Assert.DoesNotContain("No Installed Books Found", log);
            Assert.Contains("<p>Alpha one</p>", log);
            Assert.Contains("<p>Alpha two</p>", log);
            Assert.Contains("<p>Beta</p>", log);
            Assert.Contains("$(\"#navMenuBar\").append(\"<section class=\\\"btn-toolbar", log);
            Assert.Contains("document.querySelector(\"#storyMenuBar ul\").insertAdjacentHTML(\"afterbegin\", \"<li>Chapter 1</li>\");", log);
            // The footer is matched by the current year.
            Assert.Contains("&mdash; " + DateTime.Now.Year + " ", log);
            // The name and version are those of the running test assembly, since that is the
            // program started here.
            Assert.Contains("$(\".book-reader-name\").text(\"BookReaderNET.Tests v1.0.0\");", log);
        }

        [Fact]
        public void DeleteRefusesANameOutsideTheBookFolderAndDeleteBookRemovesABook()
        {
            string app = CopyProgram();
            Directory.CreateDirectory(Path.Combine(app, "Other"));
            Directory.CreateDirectory(Path.Combine(app, "Books", "alpha", "images"));
            File.WriteAllText(Path.Combine(app, "Books", "alpha", "images", "cover.png"), "cover");

            // The first step asks to delete "..\Other" (%5C is an encoded backslash), which names
            // the folder beside Books; the test expects that navigation stopped and Other kept.
            // The second step deletes alpha through BookInstaller directly.
            string log = Run(app, "BookReaderNET.Tests.exe", "https://books.rentano/nav.dll?delete=..%5COther", "delete:alpha");

            Assert.Contains("Stopped: https://books.rentano/nav.dll?delete=..%5COther", log);
            Assert.True(Directory.Exists(Path.Combine(app, "Other")));
            Assert.False(Directory.Exists(Path.Combine(app, "Books", "alpha")));
            // Deleting a book removes only that book's folder; the shared assets folder must
            // survive.
            Assert.True(Directory.Exists(Path.Combine(app, "Books", "assets")));
        }

        [Fact]
        public void ExeLinkIsDownloadedToTheTemporaryFolderAndNotOpened()
        {
            // Binding port 0 makes the system choose a free port; the listener is read and stopped
            // so that HttpListener can take the same port.
            TcpListener free = new(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The server serves these arbitrary bytes as setup.exe, and the test compares the
            // downloaded file with them byte for byte.
            byte[] setup = { 77, 90, 0, 1, 2, 3, 255 };
            using HttpListener server = new();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Exactly one request is answered; a second request would get no response.
            server.GetContextAsync().ContinueWith(request =>
            {
                request.Result.Response.OutputStream.Write(setup, 0, setup.Length);
                request.Result.Response.Close();
            });

            string log = Run(Here, "BookReaderNET.Tests.exe", "http://127.0.0.1:" + port + "/setup.exe");

            Assert.Contains("Stopped: http://127.0.0.1:" + port + "/setup.exe", log);
            Assert.Equal(setup, File.ReadAllBytes(Path.Combine(Root, "tmp", "setup.exe")));
        }

        [Fact]
        public void GoHomeEndsOnTheHomePage()
        {
            string log = Run(Here, "BookReaderNET.Tests.exe", "https://books.rentano/nav.dll?go=home");

            Assert.Contains("Stopped: https://books.rentano/nav.dll?go=home", log);
            // The Source line that Driver prints last shows where the window ended up after the
            // stopped navigation.
            Assert.Contains("Source: https://books.rentano/index.html", log);
        }

        [Fact]
        public void SplashStatusLineShowsTheGivenText()
        {
            using frmSplash splash = new();

            splash.ChangeStatusLabel("Loading books...");

            // The test takes the splash's first child control as its status line.
            Assert.Equal("Loading books...", splash.Controls[0].Text);
        }
    }
}
