/*
 * Checks the registry helpers and the hash formats that Vault's jobs rely on, against the real
 * current-user registry. Each test starts after VaultRun.ClearRegistry. Its first assertions
 * expect no Software\Vault key at that point.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using Xunit;

namespace Vault.Tests {
    /// <summary>
    /// The rules of the registry values and the password hashes that Vault's jobs rest on.
    /// </summary>
    public class RulesTests {
        private const string VaultPath = "Software\\Vault";

        public RulesTests() {
            // xUnit constructs the class anew for each test, so the registry is cleared before
            // every one of them.
            VaultRun.ClearRegistry();
        }

        [Fact]
        public void RegStoresEachKindAndReadsUnsetValuesAsEmpty() {
            Assert.False(Reg.IsPathSet(Reg.Hive.CurrentUser, VaultPath));
            Assert.Equal(string.Empty, Reg.GetValueString(Reg.Hive.CurrentUser, VaultPath, "CompanyLogin"));
            Assert.Equal(0, Reg.GetValueDWord(Reg.Hive.CurrentUser, VaultPath, "Width"));

            Reg.SetValue(Reg.Hive.CurrentUser, VaultPath, "Width", 900);
            Reg.SetValue(Reg.Hive.CurrentUser, VaultPath, "CompanyLogin", "acme");
            // A byte array, so the test can see SetValue write it as Binary.
            Reg.SetValue(Reg.Hive.CurrentUser, VaultPath, "Scancode Map", new byte[] { 0, 91, 224 });

            Assert.True(Reg.IsPathSet(Reg.Hive.CurrentUser, VaultPath));
            Assert.Equal(900, Reg.GetValueDWord(Reg.Hive.CurrentUser, VaultPath, "Width"));
            Assert.Equal("acme", Reg.GetValueString(Reg.Hive.CurrentUser, VaultPath, "CompanyLogin"));

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(VaultPath)) {
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("Width"));
                Assert.Equal(RegistryValueKind.String, key.GetValueKind("CompanyLogin"));
                Assert.Equal(RegistryValueKind.Binary, key.GetValueKind("Scancode Map"));
            }
        }

        [Fact]
        public void RegIsValueSetComparesTheValueAndDeleteValueTellsWhetherOneWasThere() {
            Reg.SetValue(Reg.Hive.CurrentUser, VaultPath, "Shell", "/opt/Vault.exe");

            Assert.True(Reg.IsValueSet(Reg.Hive.CurrentUser, VaultPath, "Shell"));
            Assert.True(Reg.IsValueSet(Reg.Hive.CurrentUser, VaultPath, "Shell", "/opt/Vault.exe"));
            Assert.False(Reg.IsValueSet(Reg.Hive.CurrentUser, VaultPath, "Shell", "explorer.exe"));

            Assert.True(Reg.DeleteValue(Reg.Hive.CurrentUser, VaultPath, "Shell"));
            // The second delete finds nothing and returns false instead of throwing.
            Assert.False(Reg.DeleteValue(Reg.Hive.CurrentUser, VaultPath, "Shell"));
            Assert.False(Reg.IsValueSet(Reg.Hive.CurrentUser, VaultPath, "Shell"));
            // A path that does not exist also gives false.
            Assert.False(Reg.DeleteValue(Reg.Hive.CurrentUser, "Software\\Copper", "Shell"));
        }

        [Fact]
        public void HashesAreUppercaseHexAndSaltsHashTodaysUtcDate() {
            DateTime today = DateTime.UtcNow;
            // Month/day/year without leading zeros, the en-US short date form that Security
            // formats; for example month 3 and day 7 give "3/7/" followed by the year.
            string date = today.Month + "/" + today.Day + "/" + today.Year;

            // This is the well-known SHA-256 digest of "abc". The expected string shows uppercase
            // hex with the separators removed.
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Security.CreateHash("abc"));
            Assert.Equal(Security.CreateHash(date), Security.CreateSalt());

            using (SHA1 sha1 = SHA1.Create()) {
                // The SHA-1 salt hashes the same date string, giving 40 hex characters instead of
                // 64.
                Assert.Equal(BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(date))).Replace("-", string.Empty), Security.CreateSHA1Salt());
            }
        }
    }
}
