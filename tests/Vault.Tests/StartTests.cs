/*
 * Starts Vault on a cleared registry and checks the first screen it picks. With no company login
 * stored, Vault shows the activation panel and hides the browser control. Settings under the old
 * Copper key are moved to Software\Vault, and the Copper key is removed.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Vault.Tests {
    public class StartTests {
        public StartTests() {
            VaultRun.ClearRegistry();
        }

        [Fact]
        public void StartShowsTheActivationScreenWhenNoCompanyLoginIsStored() {
            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Activation");

                Assert.True(vault.Ui(() => vault.Get<Panel>("ActivatePanel").Visible));
                Assert.False(vault.Ui(() => vault.Get<Control>("WebView2").Visible));
            }
        }

        [Fact]
        public void StartMovesTheSettingsOfTheOldCopperKeyToVault() {
            using (RegistryKey copper = Registry.CurrentUser.CreateSubKey("Software\\Copper")) {
                copper.SetValue("CompanyLogin", "globex");
                // Width is stored here as a string. The later check reads 900 through
                // GetValueDWord, which gives 0 for strings, so the move must rewrite it as an int.
                copper.SetValue("Width", "900");
            }

            using (VaultRun vault = new VaultRun()) {
                vault.WaitForText("Vault Activation");

                Assert.Equal("globex", vault.Ui(() => vault.Get<TextBox>("CompanyLoginTextBox").Text));
                Assert.False(Reg.IsPathSet(Reg.Hive.CurrentUser, "Software\\Copper"));
                Assert.Equal(900, Reg.GetValueDWord(Reg.Hive.CurrentUser, "Software\\Vault", "Width"));
            }
        }
    }
}
