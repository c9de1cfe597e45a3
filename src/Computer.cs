using System.Diagnostics;

namespace Vault {
    /// <summary>
    /// Ends the user's session or the computer's run through Windows' shutdown.exe.
    /// </summary>
    internal static class Computer {
        public static void Logout() {
            Shutdown("/l");
        }

        public static void Reboot() {
            Shutdown("/r /t 0");
        }

        public static void ShutDown() {
            Shutdown("/s /t 0");
        }

        private static void Shutdown(string arguments) {
            using (Process.Start("shutdown.exe", arguments)) {
            }
        }
    }
}
