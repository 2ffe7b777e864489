// Stand-in for the Microsoft Edge WebView2 browser control, which needs Windows and the Edge
// runtime and cannot run under Mono. It renders nothing and runs no JavaScript: it shows an
// address box and a log of what the program asks of the browser.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        readonly TextBox address = new() { Dock = DockStyle.Top };
        readonly TextBox log = new() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        Uri source = new("about:blank");
        bool started;
        CoreWebView2Environment environment;

        public WebView2()
        {
            Controls.Add(log);
            Controls.Add(address);
            // Enter navigates to the typed address, resolved against the page as a link's href is.
            address.KeyDown += (sender, e) =>
            {
                if (e.KeyCode != Keys.Enter || CoreWebView2 == null) return;
                try { CoreWebView2.Navigate(new Uri(Source, address.Text).AbsoluteUri); }
                catch (Exception ex) { Log("Error: " + ex.Message); }
            };
        }

        public bool AllowExternalDrop { get; set; }
        public object CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public double ZoomFactor { get; set; }
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get { return source; }
            internal set { source = value; address.Text = value.ToString(); }
        }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public void BeginInit() { }
        public void EndInit() { }

        public async Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            // As in the browser control: once started, a call with another environment is refused.
            if (started && environment != null && environment != this.environment)
                throw new ArgumentException("WebView2 was already initialized with a different CoreWebView2Environment.");
            if (!started) { started = true; this.environment = environment; }
            await Task.Yield();
            CoreWebView2 ??= new CoreWebView2(this);
        }

        internal void OnNavigationCompleted(CoreWebView2NavigationCompletedEventArgs e) => NavigationCompleted?.Invoke(this, e);

        internal void Log(string line)
        {
            Console.WriteLine(line);
            log.AppendText(line + Environment.NewLine);
        }
    }
}
