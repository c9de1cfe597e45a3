/*
 * Drives Vault through features that hand work to Windows programs and OS calls, then checks what
 * they did: message box text, registry values, and the arguments each program's log gained. Each
 * test clears the registry and activates the timeclock site in its constructor, then opens a
 * VaultRun, works the window, and disposes it so Vault exits before the next test starts. StubLog
 * notes a log's length before Vault starts, so only lines written during the test count.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Vault.Tests {
    /// <summary>
    /// The jobs that end in Windows' own pieces: kernel32's GetVersionEx, shutdown.exe and msiexec.exe (their stand-ins).
    /// </summary>
    public class WindowsTests {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from an empty registry
        /// and a freshly activated site.
        /// </summary>
        public WindowsTests() {
            VaultRun.ClearRegistry();
            TimeclockSite.Activate("acme", Security.CreateHash("acme-browser-secret"));
        }

        [Fact]
        public void AboutShowsTheVersionAndTheDetectedOs() {
            using (VaultRun vault = new VaultRun()) {
                vault.Page("Login");
                vault.Click("AboutToolStripMenuItem");
                string about = vault.CloseMessageBox();

                Assert.Contains("Version: " + VaultRun.Version, about);
                Assert.Contains("Detected OS:\r\nMicrosoft ", about);
            }
        }

        [Theory]
        [InlineData("LogoutButton", "/l")]
        [InlineData("ShutdownButton", "/s /t 0")]
        public void DedicatedComputerSetupButtonsRunShutdown(string button, string arguments) {
            // With the shell value set to Vault's own executable, Vault opens on the setup login
            // instead of the login page.
            Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath);
            StubLog shutdown = new StubLog("shutdown.exe");

            using (VaultRun vault = new VaultRun()) {
                vault.OpenSetup();
                vault.Click(button);

                // WaitFor polls until Added returns text, because the click is only posted to the
                // window thread.
                Assert.Equal("shutdown.exe " + arguments, VaultRun.WaitFor(shutdown.Added).Trim());
            }
        }

        [Fact]
        public void ExitFromTheDedicatedComputerSetupLoginKeepsVaultRunning() {
            Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath);
            StubLog shutdown = new StubLog("shutdown.exe");

            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Setup Login");
                vault.Click("SetupPasswordCancelGrantAccessButton");
                vault.Click("AboutToolStripMenuItem");

                // A message box here shows that Vault kept running after the cancel.
                Assert.StartsWith("Vault\r\nVersion: ", vault.CloseMessageBox());
                Assert.True(vault.Ui(() => vault.Get<MenuStrip>("MenuStrip").Visible));
                // A null result means the log gained nothing, so shutdown.exe was never run.
                Assert.Null(shutdown.Added());
            }
        }

        [Fact]
        public void SettingDedicatedComputerModeLocksTheComputerAndOffersReboot() {
            StubLog shutdown = new StubLog("shutdown.exe");

            using (VaultRun vault = new VaultRun()) {
                vault.Page("Login");
                vault.Click("SetupToolStripMenuItem");
                vault.OpenSetup();
                vault.Ui(() => vault.Get<RadioButton>("DedicatedComputerRadioButton").Checked = true);
                vault.Click("SetModeButton");

                Assert.Equal("A reboot is required to complete the change", vault.CloseMessageBox());
                Assert.True(Reg.IsValueSet(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath));
                // DisableTaskMgr must be the DWORD 1.
                Assert.Equal(1, Reg.GetValueDWord(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", "DisableTaskMgr"));

                vault.Click("RebootButton");

                Assert.Equal("shutdown.exe /r /t 0", VaultRun.WaitFor(shutdown.Added).Trim());
            }
        }

        [Fact]
        public void RequiredUpdateIsDownloadedCheckedAndInstalledWithMsiexec() {
            StubLog msiexec = new StubLog("msiexec.exe");

            using (TimeclockSite.ChangeData("MinVersion=1.0.0.0", "MinVersion=99.0.0.0"))
            using (VaultRun vault = new VaultRun()) {
                // Vault exits by itself after it starts the installer. Exited allows up to 20
                // seconds for this.
                Assert.True(vault.Exited());

                string installer = VaultRun.WaitFor(msiexec.Added).Trim();
                Assert.StartsWith("msiexec.exe /i " + Path.GetTempPath(), installer);
                // "msiexec.exe /i " is 15 characters long, so Substring(15) gives the path of the
                // downloaded file. That file must match the site's copy exactly.
                Assert.Equal(File.ReadAllText("Downloads/VaultSetup.msi"), File.ReadAllText(installer.Substring(15)));
            }
        }

        [Fact]
        public void DeclinedUpdateGoesOnToTheLoginPage() {
            using (TimeclockSite.ChangeData("CurrentVersion=1.0.0.0", "CurrentVersion=99.0.0.0"))
            using (VaultRun vault = new VaultRun()) {
                Assert.StartsWith("There is an update available", vault.CloseMessageBox(DialogResult.No));
                vault.Page("Login");
            }
        }

        [Fact]
        public void DownloadWhoseHashDoesNotMatchStartsNothing() {
            StubLog msiexec = new StubLog("msiexec.exe");

            using (VaultRun vault = new VaultRun()) {
                vault.Page("Login");
                // The hash passed here differs from the download's hash, so Vault must reject the
                // file.
                vault.Call("UpdateProgram", "/Downloads/VaultSetup.msi", "0123456789ABCDEF");

                Assert.Contains("did not save correctly", vault.CloseMessageBox());
                Assert.Null(msiexec.Added());
            }
        }

        /// <summary>The log that a stand-in for a Windows program appends its arguments to.</summary>
        private sealed class StubLog {
            private readonly string file;
            private readonly long start;

            public StubLog(string program) {
                file = Path.Combine(Path.GetTempPath(), program + ".log");
                // If the log is 40 characters long now and Vault appends "shutdown.exe /l", Added
                // returns only that new part.
                start = File.Exists(file) ? new FileInfo(file).Length : 0;
            }

            public string Added() {
                string log = File.Exists(file) ? File.ReadAllText(file) : string.Empty;

                // Null means nothing was added yet; WaitFor treats null as not yet and keeps
                // polling.
                return log.Length > start ? log.Substring((int) start) : null;
            }
        }
    }
}
