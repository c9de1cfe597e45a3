using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Vault.Tests {
    /// <summary>
    /// The stand-in time clock server, started once for the tests on the port of the Domain that the tests' App.config names.
    /// </summary>
    internal static class TimeclockSite {
        private static readonly StringBuilder log = new StringBuilder();
        private static readonly string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timeclock.txt");

        static TimeclockSite() {
            Start();
        }

        /// <summary>
        /// Starts the server, once, before the first Vault run: in the test host the appSettings can be read only until
        /// Vault's first web service call, when Mono's System.Web.Services puts its own configuration system in place.
        /// </summary>
        public static void Run() {
        }

        public static string Log {
            get {
                lock (log) {
                    return log.ToString();
                }
            }
        }

        /// <summary>Stores the company login and the password hash that an activation of this company leaves.</summary>
        public static void Activate(string companyLogin, string storedPassword) {
            Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Vault", "CompanyLogin", companyLogin);
            Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Vault", "Password", storedPassword);
        }

        /// <summary>Changes a line of the server's data until the returned object is disposed.</summary>
        public static IDisposable ChangeData(string line, string newLine) {
            string data = File.ReadAllText(dataFile);
            File.WriteAllText(dataFile, data.Replace(line, newLine));

            return new Restore(() => File.WriteAllText(dataFile, data));
        }

        private static void Start() {
            Process process = new Process {
                StartInfo = new ProcessStartInfo("mono", "TimeclockServer.exe " + new Uri(ConfigurationManager.AppSettings["Domain"]).Port) {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true
                }
            };
            StringBuilder output = log;
            process.OutputDataReceived += (sender, e) => {
                lock (output) {
                    output.AppendLine(e.Data);
                }
            };
            process.Start();
            process.BeginOutputReadLine();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => process.Kill();
            VaultRun.WaitFor(() => Log.Contains("Listening"));
        }

        private sealed class Restore : IDisposable {
            private readonly Action restore;

            public Restore(Action restore) {
                this.restore = restore;
            }

            public void Dispose() {
                restore();
            }
        }
    }
}
