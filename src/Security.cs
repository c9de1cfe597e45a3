using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Vault {
    /// <summary>
    /// Hashes and salts as the time clock server makes them: passwords travel as a hash followed by a salt of today's date.
    /// </summary>
    internal static class Security {
        public static readonly CultureInfo ServerCulture = new CultureInfo("en-US");

        public static string CreateHash(string text) {
            using (SHA256 sha256 = SHA256.Create()) {
                return ToHex(sha256.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static string CreateSalt() {
            return CreateHash(Today());
        }

        public static string CreateSHA1Salt() {
            using (SHA1 sha1 = SHA1.Create()) {
                return ToHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(Today())));
            }
        }

        private static string Today() {
            return DateTime.UtcNow.ToString("d", ServerCulture);
        }

        private static string ToHex(byte[] hash) {
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}
