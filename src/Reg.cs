/*
 * Static helpers over the current user's registry hive; every call opens its own key and disposes
 * it before returning. Reads go through GetValue, which gives null when either the key or the
 * value is missing. The typed getters turn null or a value of another type into an empty string or
 * 0, so callers never see null. Writes create the path as needed.
 */
using System;
using Microsoft.Win32;

namespace Vault {
    /// <summary>
    /// Reads and writes the registry values that Vault keeps.
    /// </summary>
    internal static class Reg {
        public enum Hive {
            CurrentUser
        }

        /// <summary>
        /// True when the subkey exists, even if it holds no values.
        /// </summary>
        public static bool IsPathSet(Hive hive, string path) {
            using (RegistryKey key = Root(hive).OpenSubKey(path)) {
                return key != null;
            }
        }

        public static bool IsValueSet(Hive hive, string path, string name) {
            return GetValue(hive, path, name) != null;
        }

        public static bool IsValueSet(Hive hive, string path, string name, string value) {
            // An ordinal, case-sensitive match; a missing value or a non-string value gives false.
            // value itself must not be null, since Equals is called on it.
            return value.Equals(GetValue(hive, path, name) as string, StringComparison.Ordinal);
        }

        public static void SetValue(Hive hive, string path, string name, object value) {
            // CreateSubKey also creates missing parent keys. The stored kind follows the .NET
            // type: int gives DWord, string gives String and byte[] gives Binary.
            using (RegistryKey key = Root(hive).CreateSubKey(path)) {
                key.SetValue(name, value);
            }
        }

        public static bool DeleteValue(Hive hive, string path, string name) {
            // The key is opened writable because DeleteValue needs write access. A missing key or
            // value returns false rather than throwing.
            using (RegistryKey key = Root(hive).OpenSubKey(path, true)) {
                if (key == null || key.GetValue(name) == null) {
                    return false;
                }

                key.DeleteValue(name);

                return true;
            }
        }

        public static string GetValueString(Hive hive, string path, string name) {
            return GetValue(hive, path, name) as string ?? string.Empty;
        }

        public static int GetValueDWord(Hive hive, string path, string name) {
            // A value stored as a string, such as "900", is not a boxed int and reads as 0.
            return GetValue(hive, path, name) as int? ?? 0;
        }

        private static object GetValue(Hive hive, string path, string name) {
            using (RegistryKey key = Root(hive).OpenSubKey(path)) {
                return key?.GetValue(name);
            }
        }

        private static RegistryKey Root(Hive hive) {
            // hive is not consulted, since CurrentUser is its only member.
            return Registry.CurrentUser;
        }
    }
}
