// Stand-in for the WebView2 engine's core: it loads a document from a string or over HTTP, with no script engine and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core {
    public enum CoreWebView2WebResourceContext {
        Document
    }

    public class CoreWebView2Environment {
        // As the engine does, it completes through the calling thread's message loop.
        public static async Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null) {
            await Task.Yield();

            return new CoreWebView2Environment();
        }
    }

    public class CoreWebView2Settings {
        public string UserAgent { get; set; }

        public bool AreDefaultContextMenusEnabled { get; set; } = true;
    }

    public class CoreWebView2HttpRequestHeaders {
        internal readonly WebHeaderCollection Collection = new WebHeaderCollection();

        public void SetHeader(string name, string value) {
            Collection[name] = value;
        }
    }

    public class CoreWebView2WebResourceRequest {
        public CoreWebView2HttpRequestHeaders Headers { get; } = new CoreWebView2HttpRequestHeaders();
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs {
        public CoreWebView2WebResourceRequest Request { get; internal set; }
    }

    public class CoreWebView2DOMContentLoadedEventArgs : EventArgs {
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs {
    }

    public class WebView2RuntimeNotFoundException : Exception {
    }

    public class CoreWebView2 {
        private readonly WinForms.WebView2 control;
        private readonly List<KeyValuePair<Regex, CoreWebView2WebResourceContext>> filters = new List<KeyValuePair<Regex, CoreWebView2WebResourceContext>>();

        internal CoreWebView2(WinForms.WebView2 control) {
            this.control = control;
        }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

        public string DocumentTitle { get; private set; } = string.Empty;

        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;

        public event EventHandler<CoreWebView2DOMContentLoadedEventArgs> DOMContentLoaded;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext resourceContext) {
            filters.Add(new KeyValuePair<Regex, CoreWebView2WebResourceContext>(new Regex("^" + Regex.Escape(uri).Replace("\\*", ".*") + "$"), resourceContext));
        }

        public void NavigateToString(string htmlContent) {
            Load(Task.FromResult(htmlContent));
        }

        public void Navigate(string uri) {
            CoreWebView2WebResourceRequest request = new CoreWebView2WebResourceRequest();

            if (filters.Any(filter => filter.Key.IsMatch(uri) && filter.Value == CoreWebView2WebResourceContext.Document)) {
                WebResourceRequested?.Invoke(this, new CoreWebView2WebResourceRequestedEventArgs { Request = request });
            }

            string userAgent = Settings.UserAgent;

            Load(Task.Run(() => {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 }) {
                    client.Headers.Add(request.Headers.Collection);
                    client.Headers[HttpRequestHeader.UserAgent] = userAgent;

                    return client.DownloadString(uri);
                }
            }));
        }

        /// <summary>
        /// The stub only prints the script and always answers "null", while WebView2 runs the
        /// script in the page and returns its result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript) {
            Console.WriteLine(javaScript);

            return Task.FromResult("null");
        }

        // Finishes a navigation on the UI thread, after the call that started it has returned.
        private void Load(Task<string> document) {
            document.ContinueWith(task => {
                // A failed download becomes the page text here. WebView2 instead reports the
                // failure through NavigationCompleted, whose arguments in the stub carry no
                // success flag.
                string html = task.IsFaulted ? task.Exception.GetBaseException().Message : task.Result;

                DocumentTitle = WebUtility.HtmlDecode(Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value);
                DOMContentLoaded?.Invoke(this, new CoreWebView2DOMContentLoadedEventArgs());

                string text = Regex.Replace(html, "<title>.*?</title>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<(br|/h\\d|/p|/div|/tr)[^>]*>", "\n", RegexOptions.IgnoreCase);
                control.OnNavigationCompleted(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).Trim());
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
