// Stand-in for the WebView2 browser core: navigation events, virtual host folders and page titles,
// with each navigation and script written to the control's log. No network, no JavaScript.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    /// <summary>
    /// Navigate raises its events synchronously, before it returns, unlike WebView2, where they
    /// arrive later. NavigationStarting can cancel the navigation or start another, which the
    /// navigation counter detects. Otherwise the page is read from a folder mapped to its host, and
    /// its title is taken. Completion then reaches both this object's NavigationCompleted and the
    /// control's.
    /// </summary>
    public enum CoreWebView2WebResourceContext { Image }

    public enum CoreWebView2HostResourceAccessKind { Allow }

    public class CoreWebView2Environment
    {
        public static async Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            await Task.Yield();
            if (userDataFolder != null) Directory.CreateDirectory(userDataFolder);
            return new CoreWebView2Environment();
        }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2SourceChangedEventArgs : EventArgs { }

    /// <summary>Never raised: no script runs here to post a message.</summary>
    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        internal CoreWebView2WebMessageReceivedEventArgs() { }
        public string TryGetWebMessageAsString() => null;
    }

    public class CoreWebView2
    {
        readonly WinForms.WebView2 view;
        readonly Dictionary<string, string> hosts = new(StringComparer.OrdinalIgnoreCase);
        int navigation;

        internal CoreWebView2(WinForms.WebView2 view) { this.view = view; }

        public string DocumentTitle { get; private set; } = "";

        public event EventHandler<object> DocumentTitleChanged;
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext resourceContext) { }

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind accessKind)
        {
            hosts[hostName] = folderPath;
        }

        public void Navigate(string uri)
        {
            int current = ++navigation;
            view.Log("Navigating: " + uri);
            var starting = new CoreWebView2NavigationStartingEventArgs { Uri = uri };
            Raise(() => NavigationStarting?.Invoke(this, starting));
            // A cancelled navigation, or one that a handler replaced with another, goes no further.
            if (starting.Cancel || current != navigation)
            {
                view.Log("Stopped: " + uri);
                return;
            }

            view.Source = new Uri(uri);
            Raise(() => SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs()));
            string page = Load(view.Source);
            view.Log((page != null ? "Loaded: " : "Failed: ") + uri);
            if (page != null)
            {
                DocumentTitle = Regex.Match(page, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value.Trim();
                Raise(() => DocumentTitleChanged?.Invoke(this, null));
            }

            var completed = new CoreWebView2NavigationCompletedEventArgs { IsSuccess = page != null };
            Raise(() => NavigationCompleted?.Invoke(this, completed));
            Raise(() => view.OnNavigationCompleted(completed));
        }

        /// <summary>
        /// Runs nothing and always yields the string null, whereas WebView2 runs the script and
        /// yields its result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            view.Log("Script: " + javaScript);
            return Task.FromResult("null");
        }

        /// <summary>The page's text when the address is a file under a mapped host; null otherwise.</summary>
        string Load(Uri uri)
        {
            if (!hosts.TryGetValue(uri.Host, out string folder)) return null;
            string file = Path.Combine(folder, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>As in the browser, a handler's exception goes no further than the log.</summary>
        void Raise(Action raise)
        {
            try { raise(); }
            catch (Exception ex) { view.Log("Handler error: " + ex.GetType().Name + ": " + ex.Message); }
        }
    }
}
