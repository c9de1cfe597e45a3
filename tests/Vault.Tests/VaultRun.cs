using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vault.Tests {
    /// <summary>
    /// Starts Vault as its Program does, on a thread of its own, and works its window from the test.
    /// </summary>
    internal sealed class VaultRun : IDisposable {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly string[] VaultKeys = {
            "Software\\Vault", "Software\\Copper", "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon",
            "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", "Keyboard Layout"
        };

        // Mono's Windows Forms keeps one thread for its windows: every run starts on it, after the last one has ended.
        private static readonly BlockingCollection<Action> Starts = new BlockingCollection<Action>();

        private readonly ManualResetEventSlim exited = new ManualResetEventSlim();

        static VaultRun() {
            Thread thread = new Thread(() => {
                foreach (Action start in Starts.GetConsumingEnumerable()) {
                    start();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public VaultRun() {
            TimeclockSite.Run();
            Starts.Add(() => {
                try {
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                } finally {
                    exited.Set();
                }
            });
            Main = WaitFor(() => Application.OpenForms.OfType<Main>().FirstOrDefault(form => form.IsHandleCreated));
        }

        public Main Main { get; }

        public static string Version => typeof(Main).Assembly.GetName().Version.ToString();

        /// <summary>Removes what earlier runs left in the registry keys that Vault uses.</summary>
        public static void ClearRegistry() {
            foreach (string key in VaultKeys) {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        public T Ui<T>(Func<T> read) {
            return (T) Main.Invoke(read);
        }

        public T Get<T>(string field) {
            return Ui(() => (T) typeof(Main).GetField(field, Members).GetValue(Main));
        }

        public void Call(string method, params object[] arguments) {
            Main.BeginInvoke(new Action(() => typeof(Main).GetMethod(method, Members).Invoke(Main, arguments)));
        }

        public void Click(string button) {
            Main.BeginInvoke(new Action(() => {
                object control = typeof(Main).GetField(button, Members).GetValue(Main);
                (control as Button)?.PerformClick();
                (control as ToolStripItem)?.PerformClick();
            }));
        }

        public void Type(string textBox, string text) {
            Ui(() => Get<TextBox>(textBox).Text = text);
        }

        public void WaitForText(string text) {
            WaitFor(() => Ui(() => Main.Text) == text);
        }

        /// <summary>The page that the web view shows, once the window's text is that page's.</summary>
        public string Page(string title) {
            WaitForText(title + " - Vault");

            return Ui(() => Get<Control>("WebView2").Text);
        }

        /// <summary>Answers the message box that Vault shows, and returns its text.</summary>
        public string CloseMessageBox(DialogResult answer = DialogResult.OK) {
            Form box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && form.Visible));
            string text = (string) box.GetType().GetField("msgbox_text", Members).GetValue(box);
            box.Invoke(new Action(() => box.DialogResult = answer));

            return text;
        }

        public bool Exited() {
            return exited.Wait(TimeSpan.FromSeconds(20));
        }

        public static T WaitFor<T>(Func<T> value) {
            DateTime end = DateTime.Now.AddSeconds(30);

            while (DateTime.Now < end) {
                try {
                    T result = value();

                    if (!Equals(result, default(T))) {
                        return result;
                    }
                } catch (InvalidOperationException) {
                    // The window's list changed while it was read.
                }

                Thread.Sleep(50);
            }

            throw new TimeoutException("Vault did not get there in time.");
        }

        public void Dispose() {
            if (!exited.IsSet) {
                Main.BeginInvoke(new Action(Application.Exit));
                exited.Wait(TimeSpan.FromSeconds(20));
            }
        }
    }
}
