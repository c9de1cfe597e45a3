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
    /// Starts Vault as its Program does, on the thread that runs its windows, and works its window from the test.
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
        private SynchronizationContext context;
        private Exception failure;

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
                    // Mono leaves a plain context on the thread after a run: each run gets the Windows Forms one, as a program's first run does.
                    context = new WindowsFormsSynchronizationContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                } catch (Exception err) {
                    failure = err;
                } finally {
                    exited.Set();
                }
            });
            Main = WaitFor(() => {
                if (exited.IsSet) {
                    throw new Exception("Vault ended before its window opened.", failure);
                }

                return Application.OpenForms.OfType<Main>().FirstOrDefault(form => form.IsHandleCreated);
            });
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

        /// <summary>Opens the setup screen from the setup login, with acme's deauthorization code.</summary>
        public void OpenSetup() {
            WaitForText("Vault Setup Login");
            Type("SetupPasswordTextBox", "ACME-DEAUTH-2222");
            Click("SetupPasswordSetupButton");
            WaitForText("Vault Setup");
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
            WaitFor(() => !box.Visible);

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
            // An exit that reaches Vault while a message box is closing ends only that box's loop: ask again until it is gone.
            for (int tries = 0; tries < 20 && !exited.IsSet; tries++) {
                context.Post(state => Application.Exit(), null);
                exited.Wait(TimeSpan.FromSeconds(1));
            }

            Assert.True(exited.IsSet, "Vault did not exit.");

            // What the run left to finalize goes now, not while the next run draws.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Null(failure);
        }
    }
}
