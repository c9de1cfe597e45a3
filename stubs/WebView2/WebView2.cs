// Stand-in for the WebView2 engine's WinForms control: it shows the text of the document that its CoreWebView2 loaded.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms {
    public class CoreWebView2CreationProperties {
    }

    public class WebView2 : Control, ISupportInitialize {
        public bool AllowExternalDrop { get; set; }

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor { get => BackColor; set => BackColor = value; }

        public double ZoomFactor { get; set; }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// The environment is ignored and the task is already complete. The real control starts the
        /// browser process and completes later.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment) {
            if (CoreWebView2 == null) {
                CoreWebView2 = new CoreWebView2(this);
            }

            return Task.CompletedTask;
        }

        public void NavigateToString(string htmlContent) {
            CoreWebView2.NavigateToString(htmlContent);
        }

        internal void OnNavigationCompleted(string documentText) {
            Text = documentText;
            Invalidate();
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }

        public void BeginInit() {
        }

        public void EndInit() {
        }
    }
}
