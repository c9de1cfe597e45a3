using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace Vault.Tests {
    /// <summary>
    /// The jobs that talk to the time clock site, against the stand-in server (company "acme" of its data).
    /// </summary>
    public class TimeclockTests {
        private const string VaultPath = "Software\\Vault";

        public TimeclockTests() {
            VaultRun.ClearRegistry();
        }

        [Fact]
        public void ActivationWithTheKeyCodeStoresTheCompanyAndOpensTheLoginPage() {
            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Activation");
                vault.Type("CompanyLoginTextBox", "acme");
                // A wrong key comes first, so the refusal message and the retry are covered before
                // the right key.
                vault.Type("PasswordTextBox", "WRONG-KEY");
                vault.Click("GrandAccessButton");

                Assert.Equal("Incorrect activation information", vault.CloseMessageBox());

                vault.Type("PasswordTextBox", "ACME-KEY-1111");
                vault.Click("GrandAccessButton");
                string page = vault.Page("Login");

                Assert.Contains("Company: acme", page);
                Assert.Contains("Login name: Front Desk", page);
                Assert.Equal("acme", Reg.GetValueString(Reg.Hive.CurrentUser, VaultPath, "CompanyLogin"));
                // A granted activation is answered with the company's browser password field.
                // Vault stores the SHA-256 hash of that answer, not the key code the user typed.
                Assert.Equal(Security.CreateHash("acme-browser-secret"), Reg.GetValueString(Reg.Hive.CurrentUser, VaultPath, "Password"));
            }
        }

        [Fact]
        public void CancelOnTheActivationScreenExits() {
            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Activation");
                vault.Click("CancelGrantAccessButton");

                Assert.True(vault.Exited());
            }
        }

        [Fact]
        public void StartOnceActivatedSignsInAndRequestsTheLoginPageWithItsHeaders() {
            // Seeding the login and hash skips activation. The start then sends a "Program start
            // on " entry, which the server checks against the browser password field and answers
            // with the login name.
            TimeclockSite.Activate("acme", Security.CreateHash("acme-browser-secret"));

            using (VaultRun vault = new VaultRun()) {
                string page = vault.Page("Login");

                Assert.Contains("Computer: " + Dns.GetHostName(), page);
                Assert.Contains("Company: acme", page);
                Assert.Contains("Login name: Front Desk", page);
                Assert.Contains("User agent: Vault/" + VaultRun.Version, page);
                // The logged entry carries the host name after "Program start on ", and True means
                // the server granted it.
                Assert.Contains("Function4 acme: Program start on " + Dns.GetHostName() + " -> True", TimeclockSite.Log);
            }
        }

        [Fact]
        public void StoredPasswordThatTheServiceRefusesLeadsBackToActivation() {
            // A hash of a different password makes the server refuse. Vault then returns to
            // activation with the stored login filled in.
            TimeclockSite.Activate("acme", Security.CreateHash("an old browser password"));

            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Activation");

                Assert.Equal("acme", vault.Ui(() => vault.Get<TextBox>("CompanyLoginTextBox").Text));
            }
        }

        [Fact]
        public void StoredSha1PasswordIsRenewedAndReported() {
            // A SHA-1 hex hash is accepted by the server's SHA-1 branch, so sign-in succeeds.
            // Vault then replaces it with the SHA-256 hash and reports the change through
            // Function0.
            TimeclockSite.Activate("globex", Sha1("globex-browser-secret"));

            using (VaultRun vault = new VaultRun()) {
                Assert.Contains("Login name: Warehouse Clock", vault.Page("Login"));
                Assert.Equal(Security.CreateHash("globex-browser-secret"), Reg.GetValueString(Reg.Hive.CurrentUser, VaultPath, "Password"));
                Assert.Contains("Function0: Old browserPassword.Length is still used", TimeclockSite.Log);
            }
        }

        [Fact]
        public void SetupLoginChecksTheDeauthorizationCode() {
            TimeclockSite.Activate("acme", Security.CreateHash("acme-browser-secret"));

            using (VaultRun vault = new VaultRun()) {
                vault.Page("Login");
                vault.Click("SetupToolStripMenuItem");
                vault.WaitForText("Vault Setup Login");
                // Setup is checked against the deauthorization code field, not the key code, so
                // this entry is refused.
                vault.Type("SetupPasswordTextBox", "ACME-KEY-1111");
                vault.Click("SetupPasswordSetupButton");

                Assert.Equal("Code not found", vault.CloseMessageBox());

                vault.OpenSetup();

                Assert.True(vault.Ui(() => vault.Get<GroupBox>("OperatingModeGroupBox").Visible));

                vault.Click("ExitSetupButton");
                vault.Page("Login");
            }
        }

        [Fact]
        public void RemoveOnTheSetupScreenDeletesThePasswordAndShowsActivation() {
            TimeclockSite.Activate("acme", Security.CreateHash("acme-browser-secret"));

            using (VaultRun vault = new VaultRun()) {
                vault.Page("Login");
                vault.Click("SetupToolStripMenuItem");
                vault.OpenSetup();
                vault.Click("RemoveButton");
                vault.WaitForText("Vault Activation");

                Assert.False(Reg.IsValueSet(Reg.Hive.CurrentUser, VaultPath, "Password"));
            }
        }

        [Fact]
        public void ErrorReportReachesTheServerBeforeItsMessageAndExit() {
            TimeclockSite.Activate("acme", Security.CreateHash("acme-browser-secret"));

            // An unparsable MinVersion makes Vault's version check fail. Usings dispose in reverse
            // order, so Vault ends before ChangeData restores the data file.
            using (TimeclockSite.ChangeData("MinVersion=1.0.0.0", "MinVersion=not a version"))
            using (VaultRun vault = new VaultRun()) {
                Assert.StartsWith("There was an issue connecting with Vault.", vault.CloseMessageBox());
                // The error report's text names the failing step after Code Location.
                Assert.Contains("<br />Code Location=VersionCheck<br />", TimeclockSite.Log);
                Assert.True(vault.Exited());
            }
        }

        /// <summary>
        /// SHA-1 in the uppercase hex form Security uses, which is what the server compares against
        /// in its SHA-1 branch.
        /// </summary>
        private static string Sha1(string text) {
            using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create()) {
                return BitConverter.ToString(sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
            }
        }
    }
}
