/*
 * Runs the main window of a WinForms shell that hosts a WebView2 browser and can lock a machine
 * into kiosk use. On load it either opens the setup login (kiosk mode run as administrator), shows
 * the activation panel when no company login is stored, or starts a chain of local placeholder
 * pages. The titles of those pages drive a one-shot Timer through VersionCheck, then Authenticate,
 * then ShowWebView2, which navigates to the login page. The companyLogin and username fields,
 * filled through CheckPassword, are shared by the request-header filter and the error report.
 * Screens are switched by HideAll followed by a Show method plus SetSize or ClearSize, and any
 * exception routed to ErrorReport sends a report and ends the application.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Vault.com.albetix.timeclock;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

namespace Vault {
    /// <summary>
    /// This is a Windows Forms application that works like a browser or shell and can be set to "Kiosk Mode", an end user operating mode where the user is unable to do anything else in the operating system.
    /// </summary>
    internal partial class Main : Form {
        /// <summary>
        /// Used as the caption of the warning box that ErrorReport and VersionCheck show before
        /// exiting.
        /// </summary>
        private const string AppTitle = "Vault";
        /// <summary>
        /// Base address read from the Domain app setting. LoginPage and UpdateProgram's download
        /// address are built by appending a path that starts with a slash, so a trailing slash in
        /// the setting would produce a double slash.
        /// </summary>
        internal static readonly string Domain = ConfigurationManager.AppSettings["Domain"];
        private static readonly string LoginPage = Domain + "/Login";

        /// <summary>
        /// Set from the activation text box or from the registry. It is sent as the company_login
        /// header on every document request and written into error reports.
        /// </summary>
        private string companyLogin;
        /// <summary>
        /// Filled by the out value of the CheckPassword call that logs "Program start". The
        /// login_name header is added only while this is non-empty.
        /// </summary>
        private string username;

        // "Software\Vault
        private const string VaultRegPath = "Software\\Vault";

        /// <summary>
        /// Registry value names under VaultRegPath for the stored company login and for the stored
        /// hashed code.
        /// </summary>
        private const string VaultCompanyLogin = "CompanyLogin";
        private const string VaultPassword = "Password";

        /// <summary>
        /// Window size value names. Main_FormClosing saves them, SetSize reads them, and
        /// UpdateRegistryPaths converts them to DWORD when copying.
        /// </summary>
        private const string VaultWidth = "Width";
        private const string VaultHeight = "Height";

        /// <summary>
        /// Counts failed VersionCheck attempts. It is only ever incremented, so the count carries
        /// over for the life of the window.
        /// </summary>
        private int retries;

        /// <summary>
        /// Sent in the user_host header and appended to the log entries passed to CheckPassword.
        /// </summary>
        private readonly string hostName = Dns.GetHostName();

        /// <summary>
        /// Computed once at construction by comparing the Winlogon Shell value with this
        /// executable's path. Because the field is readonly, a mode change made in
        /// SetModeButton_Click only takes effect on the next start.
        /// </summary>
        private readonly bool isKioskMode = Reg.IsValueSet(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath);

        /// <summary>
        /// Builds a readable OS description for the About box and for error reports. It combines
        /// Environment.OSVersion, a WMI product-type query and the service-pack string from
        /// GetVersionEx.
        /// </summary>
        public class OSVersionInfo {
            private class NativeMethods {
                /// <summary>
                /// GetSystemMetrics is called only for the Server 2003 R2 check in ForWin32NT.
                /// </summary>
                [DllImport("user32.dll")]
                public static extern int GetSystemMetrics(int smIndex);
                [DllImport("kernel32.Dll")]
                public static extern short GetVersionEx(ref OSVERSIONINFO o);
            }

            /// <summary>
            /// Sequential layout mirrors the native structure. dwOSVersionInfoSize must be set to
            /// the marshalled size before GetVersionEx is called.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct OSVERSIONINFO {
                public int dwOSVersionInfoSize;
                public int dwMajorVersion;
                public int dwMinorVersion;
                public int dwBuildNumber;
                public int dwPlatformId;
                /// <summary>
                /// Marshalled as an inline character buffer of fixed length 128.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
                public string szCSDVersion;
            }

            /// <summary>
            /// Example: Name "Windows 10" on a 64-bit OS with no service pack and version
            /// 10.0.1234.0 gives "Microsoft Windows 10 64-Bit [Version: 10.0.1234.0]".
            /// </summary>
            public string FullName => $"Microsoft {Name} {(Environment.Is64BitOperatingSystem ? "64" : "32")}-Bit{GetServicePack()} [Version: {Major:G}.{Minor:G}.{Build:G}.{Revision:G}]";
            public string Name { get; set; }
            public int    Major { get; set; }
            public int    Minor { get; set; }
            public int    Build { get; set; }
            public int    Revision  { get; set; }

            /// <summary>
            /// Takes a fresh snapshot on every call, so each call also runs IsServer's WMI query
            /// through GetOSName.
            /// </summary>
            public static OSVersionInfo GetOSVersionInfo() => new OSVersionInfo {
                Name     = GetOSName(Environment.OSVersion),
                Major    = Environment.OSVersion.Version.Major,
                Minor    = Environment.OSVersion.Version.Minor,
                Build    = Environment.OSVersion.Version.Build,
                Revision = Environment.OSVersion.Version.Revision
            };

            /// <summary>
            /// Any platform other than Win32Windows or Win32NT keeps the name "Unknown".
            /// </summary>
            private static string GetOSName(OperatingSystem osInfo) {
                string osName = "Unknown";

                switch (osInfo.Platform) {
                    case PlatformID.Win32Windows:
                        osName = ForWin32Windows(osInfo);

                        break;
                    case PlatformID.Win32NT:
                        osName = ForWin32NT(osInfo);

                        break;
                }

                return osName;
            }

            /// <summary>
            /// Picks the name by minor version; any minor other than 0, 10 or 90 gives "Unknown".
            /// </summary>
            private static string ForWin32Windows(OperatingSystem osInfo) {
                string osName = "Unknown";

                switch (osInfo.Version.Minor) {
                    case 0:
                        osName = "Windows 95";

                        break;
                    case 10:
                        // A revision of exactly 2222 selects the Second Edition name; any other
                        // revision with minor 10 gives plain "Windows 98".
                        osName = osInfo.Version.Revision.Equals(2222) ? "Windows 98 Second Edition" : "Windows 98";

                        break;
                    case 90:
                        osName = "Windows Me";

                        break;
                }

                return osName;
            }

            /// <summary>
            /// IsServer is queried before the switch, so the WMI query runs even for branches that
            /// ignore it. Example: major 6, minor 1 gives "Windows 7" on a workstation and "Windows
            /// Server 2008 R2" on a server. Major 10 gives "Windows 10" whatever the server flag or
            /// build.
            /// </summary>
            private static string ForWin32NT(OperatingSystem osInfo) {
                string osName   = "Unknown";
                bool   isServer = IsServer();

                switch (osInfo.Version.Major) {
                    case 3:
                        osName = "Windows NT 3.51";

                        break;
                    case 4:
                        osName = "Windows NT 4.0";

                        break;
                    case 5:
                        switch (osInfo.Version.Minor) {
                            case 0:
                                osName = "Windows 2000";

                                break;
                            case 1:
                                osName = "Windows XP";

                                break;
                            case 2:
                                // The R2 suffix is added only on the server path, and only when
                                // GetSystemMetrics(89) returns non-zero.
                                osName = "Windows " + (isServer ? "Server 2003" + (NativeMethods.GetSystemMetrics(89).Equals(0) ? string.Empty : " R2") : "XP");

                                break;
                        }

                        break;
                    case 6:
                        switch (osInfo.Version.Minor) {
                            case 0:
                                osName = "Windows " + (isServer ? "Server 2008" : "Vista");

                                break;
                            case 1:
                                osName = "Windows " + (isServer ? "Server 2008 R2" : "7");

                                break;
                            case 2:
                                osName = "Windows " + (isServer ? "Server 2012" : "8");

                                break;
                            case 3:
                                osName = "Windows " + (isServer ? "Server 2012 R2" : "8.1");

                                break;
                        }

                        break;
                    case 10:
                        osName = "Windows 10";

                        break;
                }

                return osName;
            }

            /// <summary>
            /// Reads ProductType from the first Win32_OperatingSystem row. Only the value 1 counts
            /// as a workstation, and an empty result counts as not a server.
            /// </summary>
            public static bool IsServer() {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem")) {
                    // Unboxes to uint and then widens to uint? so that FirstOrDefault yields null
                    // instead of 0 when the query returns no rows.
                    uint? productType = (from x in searcher.Get().Cast<ManagementObject>() select (uint?) (uint) x.GetPropertyValue("ProductType")).FirstOrDefault();

                    return productType.HasValue && !productType.Equals(1u);
                }
            }

            /// <summary>
            /// Returns the service-pack text with a leading space so FullName can append it
            /// directly, or an empty string when there is none.
            /// </summary>
            public static string GetServicePack() {
                OSVERSIONINFO osVerInfo = new OSVERSIONINFO {
                    dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFO))
                };

                // The return value is not checked. If the call fills nothing, szCSDVersion stays
                // null and the method returns an empty string.
                NativeMethods.GetVersionEx(ref osVerInfo);

                if (!string.IsNullOrEmpty(osVerInfo.szCSDVersion)) {
                    return " " + osVerInfo.szCSDVersion;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Entries are separated with HTML line breaks because the whole log is appended to the
        /// HTML error report. StartupLogToolStripMenuItem_Click turns them back into newlines.
        /// </summary>
        private readonly StringBuilder startupLog = new StringBuilder("Startup Log:<br />");

        /// <summary>
        /// The ThreadException handler is attached first so that later UI-thread exceptions reach
        /// ErrorReport. Registry migration runs before InitializeComponent so the Vault key is
        /// already in place when Main_Load reads it.
        /// </summary>
        internal Main() {
            try {
                Application.ThreadException += Application_ThreadException;

                AddToLog("Main() Start");

                UpdateRegistryPaths();
                InitializeComponent();
            } catch (Exception err) {
                ErrorReport("Main()", err);
            }
        }

        /// <summary>
        /// Chooses the first screen, creates the WebView2 environment, and starts the
        /// placeholder-page chain when a company login is stored.
        /// </summary>
        private async void Main_Load(object sender, EventArgs e) {
            try {
                AddToLog("Main_Load() Start");

                // A kiosk session running as administrator skips the browser and opens the setup
                // login directly. The return means WebView2 is not initialised in that session.
                if (isKioskMode && new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator)) {
                    SetSize();
                    SetupToolStripMenuItem_Click(sender, e);

                    return;
                }

                if (WebView2 != null) {
                    // Example: an executable named Vault.exe uses
                    // LocalApplicationData\Programs\Vault\Vault.exe.WebView2 as its user data
                    // folder.
                    string webView2FolderPath =
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs\\Vault\\" + Path.GetFileName(Application.ExecutablePath) + ".WebView2");

                    // Handlers and settings are attached only after both awaits finish, because
                    // CoreWebView2 is null until EnsureCoreWebView2Async completes.
                    await WebView2.EnsureCoreWebView2Async(await CoreWebView2Environment.CreateAsync(null, webView2FolderPath));

                    // The form can be closed and its controls disposed while the awaits are
                    // pending, so this is checked again before any handlers are attached.
                    if (!WebView2.IsDisposed) {
                        WebView2.NavigationCompleted += WebView2_NavigationCompleted;

                        if (WebView2.CoreWebView2 != null) {
                            if (WebView2.CoreWebView2.Settings != null) {
                                WebView2.CoreWebView2.Settings.UserAgent = "Vault/" + Application.ProductVersion;
                            }

                            // The "*" pattern with the Document context makes WebResourceRequested
                            // fire for page loads of any address but not for images or scripts.
                            WebView2.CoreWebView2.AddWebResourceRequestedFilter("*", CoreWebView2WebResourceContext.Document);
                            WebView2.CoreWebView2.WebResourceRequested += WebView2_CoreWebView2_WebResourceRequested;
                            WebView2.CoreWebView2.DOMContentLoaded += WebView2_CoreWebView2_DOMContentLoaded;
                        }
                    }

                    SetSize();

                    // A stored company login starts the chain: this page's title "Connecting"
                    // matches a case in WebView2_NavigationCompleted, which schedules
                    // VersionCheck.
                    if (Reg.IsValueSet(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin)) {
                        AddToLog("Connecting...");

                        if (!MenuStrip.IsDisposed) {
                            MenuStrip.Visible = true;
                        }

                        if (!WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                            WebView2.Visible = true;
                        }

                        AddWebView2Body("Connecting", "<h2 style='text-align:center'>Connecting...</h2>");
                    } else {
                        ShowActivationScreen();
                    }
                }
            } catch (WebView2RuntimeNotFoundException) {
                // When the runtime is missing the user may open the download page; the application
                // then exits whichever button was pressed.
                if (MessageBox.Show("The Web View 2 Runtime required by Vault was not found.\r\n" +
                                 "Click OK to go to Microsoft's website to download and install it from:\r\n" +
                                 "https://developer.microsoft.com/en-us/microsoft-edge/webview2/", "Web View 2 Runtime Not Found", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1).Equals(DialogResult.OK)) {
                    try {
                        // The using block only releases the Process handle; the browser keeps
                        // running.
                        using (Process.Start("https://developer.microsoft.com/en-us/microsoft-edge/webview2/#download")) {
                        }
                    } catch (Win32Exception) {
                        MessageBox.Show("Could not open the default browser, please copy:\r\n" +
                                        "https://developer.microsoft.com/en-us/microsoft-edge/webview2/#download\r\n" +
                                        "into your default browser and click the Download button under the Evergreen Bootstrapper section.");
                    }
                }

                ExitApplication(null, null);
            } catch (COMException err) {
                // COM errors whose message starts with "Operation aborted" are ignored. All others
                // are reported, which ends the application.
                if (!err.Message.StartsWith("Operation aborted"))
                    ErrorReport("Main_Load", err);
            } catch (Exception err) {
                ErrorReport("Main_Load", err);
            }
        }

        /// <summary>
        /// Keeps the browser filling the client area below the menu. Example: a client area of
        /// 865x592 with a 28-pixel menu gives a 865x564 browser.
        /// </summary>
        private void Main_SizeChanged(object sender, EventArgs e) {
            try {
                if (WebView2 != null && !WebView2.IsDisposed) {
                    WebView2.Height = ClientSize.Height - MenuStrip.Height;
                    WebView2.Width  = ClientSize.Width;
                }
            } catch (Exception err) {
                ErrorReport("Main_SizeChanged", err);
            }
        }

        /// <summary>
        /// Blocks user closing in kiosk mode and saves the window size otherwise.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (isKioskMode) {
                    // Only UserClosing is cancelled. Application.Exit raises the close with
                    // ApplicationExitCall, so ExitApplication can still close the form.
                    if (e.CloseReason.Equals(CloseReason.UserClosing)) {
                        e.Cancel = true;
                        return;
                    }
                }

                // The size is saved only for a normal, sizable window. The activation and setup
                // screens set FixedSingle, so their small sizes are never stored.
                if (!WindowState.Equals(FormWindowState.Maximized) && !FormBorderStyle.Equals(FormBorderStyle.FixedSingle)) {
                    Reg.SetValue(Reg.Hive.CurrentUser, VaultRegPath,                                VaultWidth,  Width);
                    Reg.SetValue(Reg.Hive.CurrentUser, VaultRegPath,                                VaultHeight, Height);
                }
            } catch (Exception err) {
                ErrorReport("Main_FormClosing", err);
            }
        }

        /// <summary>
        /// Runs for every document request matched by the filter added in Main_Load and adds the
        /// host, company login and, once known, user name as headers.
        /// </summary>
        private void WebView2_CoreWebView2_WebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e) {
            e.Request.Headers.SetHeader("user_host",     hostName);
            e.Request.Headers.SetHeader("company_login", companyLogin);

            if (!string.IsNullOrEmpty(username)) {
                e.Request.Headers.SetHeader("login_name", username);
            }
        }
        
        /// <summary>
        /// Drives the startup chain. The title of the page that just loaded selects the next step,
        /// which runs from a Timer tick rather than inside this event.
        /// </summary>
        private void WebView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e) {
            try {
                if (WebView2 != null && !WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                    // Example: a page titled "Loading" gives the window text "Loading - Vault".
                    Text = WebView2.CoreWebView2.DocumentTitle + " - Vault";

                    switch (WebView2.CoreWebView2.DocumentTitle) {
                        case "Connecting":
                            // An interval of 1 ms makes the step run on the next tick; Timer_Tick
                            // disables the timer before dispatching, so each step runs once.
                            Timer.Tag      = "VersionCheck()";
                            Timer.Interval = 1;
                            Timer.Enabled  = true;

                            break;
                        case "Authenticating":
                            Timer.Tag      = "Authenticate()";
                            Timer.Interval = 1;
                            Timer.Enabled  = true;

                            break;
                        case "Loading":
                            Timer.Tag      = "ShowWebView2()";
                            Timer.Interval = 1;
                            Timer.Enabled  = true;

                            break;
                    }
                }
            } catch (Exception err) {
                ErrorReport("WebView2_NavigationCompleted", err);
            }
        }

        private void WebView2_CoreWebView2_DOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e) {
        }

        /// <summary>
        /// Marks Ctrl+L and Ctrl+O as input keys so the browser control receives them instead of
        /// the form's key preprocessing.
        /// </summary>
        private void WebView2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            try {
                Keys keyData = e.KeyData;

                if (keyData == (Keys.L | Keys.Control) || keyData == (Keys.O | Keys.Control)) {
                    e.IsInputKey = true;
                }
            } catch (Exception err) {
                ErrorReport("WebBrowser_PreviewKeyDown", err);
            }
        }

        /// <summary>
        /// Downloads an installer from Domain plus updatePath into a temporary file, checks its
        /// SHA-256 against updateHash, launches it, and exits the application.
        /// </summary>
        private void UpdateProgram(string updatePath = "/Downloads/VaultSetup.msi", string updateHash = "NoHash") {
            try {
                // Example: a random name such as "abcd1234.xyz" with updatePath ending in ".msi"
                // becomes "abcd1234.msi" in the temp folder. The extension later picks how the
                // file is started.
                string tempPath = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), Path.GetExtension(updatePath)));

                try {
                    using (WebClient webClient = new WebClient()) {
                        webClient.Headers.Add(HttpRequestHeader.UserAgent, "Vault/" + Application.ProductVersion);

                        webClient.DownloadFile(Domain + updatePath, tempPath);
                    }
                } catch (WebException err) when (err.InnerException is UnauthorizedAccessException) {
                    MessageBox.Show("Could not save the Vault updater to run the update, " +
                                    "please try downloading the update from the website directly or contact your network admin for help.",
                                     "Download Error",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);

                    return;
                }

                string fileHash = "NoHash";

                if (!fileHash.Equals(updateHash, StringComparison.Ordinal)) {
                    try {
                        using (SHA256 sha256Hash = SHA256.Create())
                        using (FileStream stream = new FileStream(tempPath, FileMode.Open, FileAccess.Read)) {
                            // BitConverter gives uppercase hex pairs joined by dashes; removing
                            // the dashes yields 64 uppercase hex characters.
                            fileHash = BitConverter.ToString(sha256Hash.ComputeHash(stream)).Replace("-", string.Empty);
                        }
                    } catch (UnauthorizedAccessException) {
                        MessageBox.Show("Could not access the Vault updater to run the update, " +
                                        "please try downloading the update from the website directly or contact your network admin for help.",
                                        "Download Error",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                        return;
                    }
                }

                // The dashes are also removed from the expected hash, and the comparison is
                // ordinal. Example: "AB-CD" becomes "ABCD", so the server's hash must use
                // uppercase letters to match.
                if (fileHash.Equals(updateHash.Replace("-", string.Empty), StringComparison.Ordinal)) {
                    Application.DoEvents();
                    Thread.Sleep(10);

                    try {
                        ProcessStartInfo processStartInfo;

                        // A file that is not .msi is started directly with -Update and the quoted
                        // executable path; an .msi is handed to msiexec with /i.
                        if (!Path.GetExtension(tempPath).Equals(".msi")) {
                            processStartInfo = new ProcessStartInfo(tempPath, "-Update \"" + Application.ExecutablePath + "\"");
                        } else {
                            processStartInfo                  = new ProcessStartInfo("msiexec.exe", "/i \"" + tempPath + "\"");
                            processStartInfo.UseShellExecute = true;
                        }

                        // The application exits as soon as the installer process has started; the
                        // using block only releases the Process handle.
                        using (Process.Start(processStartInfo)) {
                            ExitApplication(null, null);
                        }
                    } catch (Win32Exception) {
                        MessageBox.Show("The Vault updater couldn't be ran, " +
                                        "please try downloading the update from the website directly or contact your network admin for help.", "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return;
                }

                // Reached when the computed hash differs from the expected one; the downloaded
                // file is not started.
                MessageBox.Show("The Vault updater did not save correctly, " +
                                "please try downloading the update from the website directly or contact your network admin for help.", "Download Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (Exception err) {
                ErrorReport("UpdateProgram() Exception", err);
            }
        }

        /// <summary>
        /// Shows only the activation panel in a fixed-size window that exactly fits it.
        /// </summary>
        private void ShowActivationScreen() {
            AddToLog("ShowActivationScreen()");

            HideAll();

            ClearSize();
            
            Text = "Vault Activation";

            if (!ActivatePanel.IsDisposed) {
                // The client area is sized to the panel, 400x295 as laid out in the designer, and
                // the panel is moved to the top-left corner.
                ClientSize      = new Size(ActivatePanel.Width, ActivatePanel.Height);
                FormBorderStyle = FormBorderStyle.FixedSingle;
                ActivatePanel.Top  = 0;
                ActivatePanel.Left = 0;
                ActivatePanel.Visible = true;
            }

            if (!LinkKeyCode.IsDisposed) {
                // Makes the whole label text the clickable area of its first link.
                LinkKeyCode.Links[0] = new LinkLabel.Link(0, LinkKeyCode.Text.Length);
            }

            if (!CompanyLoginTextBox.IsDisposed) {
                // When a login is already stored it is filled in and focus moves straight to the
                // key-code box.
                if (Reg.IsValueSet(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin)) {
                    CompanyLoginTextBox.Text = Reg.GetValueString(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin);

                    if (!PasswordTextBox.IsDisposed) {
                        PasswordTextBox.Focus();
                    }
                } else {
                    CompanyLoginTextBox.Focus();
                }
            }
            
            if (!GrandAccessButton.IsDisposed) {
                // Makes Enter trigger GrantAccessButton_Click.
                AcceptButton = GrandAccessButton;
            }
        }

        /// <summary>
        /// Checks the typed company login and key code and, on success, stores them and opens the
        /// browser view.
        /// </summary>
        private void GrantAccessButton_Click(object sender, EventArgs e) {
            try {
                if (!CompanyLoginTextBox.IsDisposed && !PasswordTextBox.IsDisposed) {
                    // The code is sent as Security.CreateHash of the typed text followed by
                    // Security.CreateSalt, together with a log entry naming this host.
                    if (CheckPassword(CompanyLoginTextBox.Text, (Security.CreateHash(PasswordTextBox.Text) + Security.CreateSalt()), "Access granted on " + hostName, out string passwordReturn)) {
                        companyLogin = CompanyLoginTextBox.Text;

                        Reg.SetValue(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin, companyLogin);
                        // The stored password is the hash of the value returned by CheckPassword,
                        // not of the typed code. Authenticate and this method's second call send
                        // that stored value back.
                        Reg.SetValue(Reg.Hive.CurrentUser, VaultRegPath, VaultPassword,     Security.CreateHash(passwordReturn));

                        PasswordTextBox.Text = string.Empty;

                        // Sends the same form as Authenticate's usual path (stored value plus
                        // CreateSalt) to fill username before navigation, so the login_name header
                        // is set. Its result is not checked.
                        CheckPassword(companyLogin, (Reg.GetValueString(Reg.Hive.CurrentUser, VaultRegPath, VaultPassword) + Security.CreateSalt()), "Program start on " + hostName, out username);

                        ShowWebView2();
                    } else {
                        MessageBox.Show("Incorrect activation information", "Vault Activate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } catch (Exception err) {
                ErrorReport("GrantAccessButton_Click", err);
            }
        }

        /// <summary>
        /// Copies the values of two other HKCU keys into VaultRegPath, verifies the copy, and
        /// deletes each source key only when every value matches.
        /// </summary>
        private void UpdateRegistryPaths() {
            if (Reg.IsPathSet(Reg.Hive.CurrentUser,"Software\\Copper")) {
                using (RegistryKey currentUser = Registry.CurrentUser) {
                    NameValueCollection nameValueCollection = new NameValueCollection();

                    using (RegistryKey copperRegistryKey = currentUser.OpenSubKey("Software\\Copper")) {
                        foreach (string valueName in copperRegistryKey.GetValueNames()) {
                            // Every value is read back as text through ToString before being
                            // written again.
                            nameValueCollection.Add(valueName, copperRegistryKey.GetValue(valueName).ToString());
                        }
                    }

                    // CreateSubKey opens VaultRegPath for writing, creating it if needed.
                    using (RegistryKey vaultRegistryKey = currentUser.CreateSubKey(VaultRegPath)) {
                        for (int i = 0; i < nameValueCollection.Count; i++) {
                            if (nameValueCollection.GetKey(i).Equals(VaultHeight, StringComparison.Ordinal) || nameValueCollection.GetKey(i).Equals(VaultWidth, StringComparison.Ordinal)) {
                                // Width and Height are parsed back to int with the current
                                // culture, so they are written as DWORD; every other value is
                                // written as a string.
                                vaultRegistryKey.SetValue(nameValueCollection.GetKey(i), int.Parse(nameValueCollection.Get(i), Thread.CurrentThread.CurrentCulture));
                            } else {
                                vaultRegistryKey.SetValue(nameValueCollection.GetKey(i), nameValueCollection.Get(i));
                            }
                        }
                    }

                    // Reopens the key and checks each copied value by kind and content before the
                    // source is deleted.
                    using (RegistryKey vaultRegistryKey = currentUser.OpenSubKey(VaultRegPath)) {
                        if (vaultRegistryKey == null) {
                            return;
                        }

                        for (int i = 0; i < nameValueCollection.Count; i++) {
                            if (nameValueCollection.GetKey(i).Equals(VaultHeight, StringComparison.Ordinal) || nameValueCollection.GetKey(i).Equals(VaultWidth, StringComparison.Ordinal)) {
                                if (vaultRegistryKey.GetValue(nameValueCollection.GetKey(i)) != null) {
                                    if (vaultRegistryKey.GetValueKind(nameValueCollection.GetKey(i)).Equals(RegistryValueKind.DWord)) {
                                        if (((int) vaultRegistryKey.GetValue(nameValueCollection.GetKey(i))).Equals(int.Parse(nameValueCollection.Get(i), Thread.CurrentThread.CurrentCulture))) {
                                            continue;
                                        }
                                    }
                                }
                            } else {
                                if (vaultRegistryKey.GetValue(nameValueCollection.GetKey(i)) != null) {
                                    if (vaultRegistryKey.GetValueKind(nameValueCollection.GetKey(i)).Equals(RegistryValueKind.String) &&
                                        ((string) vaultRegistryKey.GetValue(nameValueCollection.GetKey(i))).Equals(nameValueCollection.Get(i), StringComparison.Ordinal)) {
                                        continue;
                                    }
                                }
                            }

                            // The first value that is missing, of the wrong kind or different ends
                            // the whole method. The source key stays, and a mismatch in the first
                            // block also skips the second block.
                            return;
                        }
                    }

                    // The false argument makes the delete quiet when the key is already gone.
                    currentUser.DeleteSubKey("Software\\Copper", false);
                }
            }

            // The same copy, verify and delete sequence, applied to the second source key.
            if (Reg.IsPathSet(Reg.Hive.CurrentUser, "Software\\ETC Vault")) {
                using (RegistryKey currentUser = Registry.CurrentUser) {
                    NameValueCollection nameValueCollection = new NameValueCollection();

                    using (RegistryKey etcVaultRegistryKey = currentUser.OpenSubKey("Software\\ETC Vault")) {
                        foreach (string valueName in etcVaultRegistryKey.GetValueNames()) {
                            nameValueCollection.Add(valueName, etcVaultRegistryKey.GetValue(valueName).ToString());
                        }
                    }

                    using (RegistryKey vaultRegistryKey = currentUser.CreateSubKey(VaultRegPath)) {
                        for (int i = 0; i < nameValueCollection.Count; i++) {
                            if (nameValueCollection.GetKey(i).Equals(VaultHeight, StringComparison.Ordinal) || nameValueCollection.GetKey(i).Equals(VaultWidth, StringComparison.Ordinal)) {
                                vaultRegistryKey.SetValue(nameValueCollection.GetKey(i), int.Parse(nameValueCollection.Get(i), Thread.CurrentThread.CurrentCulture));
                            } else {
                                vaultRegistryKey.SetValue(nameValueCollection.GetKey(i), nameValueCollection.Get(i));
                            }
                        }
                    }

                    using (RegistryKey vaultRegistryKey = currentUser.OpenSubKey(VaultRegPath)) {
                        if (vaultRegistryKey == null) {
                            return;
                        }

                        for (int i = 0; i < nameValueCollection.Count; i++) {
                            if (nameValueCollection.GetKey(i).Equals(VaultHeight, StringComparison.Ordinal) || nameValueCollection.GetKey(i).Equals(VaultWidth, StringComparison.Ordinal)) {
                                if (vaultRegistryKey.GetValue(nameValueCollection.GetKey(i)) != null) {
                                    if (vaultRegistryKey.GetValueKind(nameValueCollection.GetKey(i)).Equals(RegistryValueKind.DWord)) {
                                        if (((int) vaultRegistryKey.GetValue(nameValueCollection.GetKey(i))).Equals(int.Parse(nameValueCollection.Get(i), Thread.CurrentThread.CurrentCulture))) {
                                            continue;
                                        }
                                    }
                                }
                            } else {
                                if (vaultRegistryKey.GetValue(nameValueCollection.GetKey(i)) != null) {
                                    if (vaultRegistryKey.GetValueKind(nameValueCollection.GetKey(i)).Equals(RegistryValueKind.String) &&
                                        ((string) vaultRegistryKey.GetValue(nameValueCollection.GetKey(i))).Equals(nameValueCollection.Get(i), StringComparison.Ordinal)) {
                                        continue;
                                    }
                                }
                            }

                            return;
                        }
                    }

                    currentUser.DeleteSubKey("Software\\ETC Vault", false);
                }
            }
        }

        /// <summary>
        /// Compares this build with the versions reported by GetVersionInfo and either runs
        /// UpdateProgram or moves the chain on to Authenticate.
        /// </summary>
        private void VersionCheck() {
            try {
                AddToLog("VersionCheck() Start");

                string versionInfoJSON = GetVersionInfo();
                Version appVersion     = new Version(Application.ProductVersion);

                // && binds tighter than ||. A MinVersion above this build forces the update with
                // no prompt; otherwise a newer CurrentVersion asks first. An empty field makes new
                // Version throw, which the general catch reports.
                if (new Version(GetFieldValueInJSONString(versionInfoJSON, "MinVersion")) > appVersion || new Version(GetFieldValueInJSONString(versionInfoJSON, "CurrentVersion")) > appVersion &&
                    MessageBox.Show("There is an update available for the Vault ,\nwould you like to install it now?", "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1).Equals(DialogResult.Yes)) {
                    UpdateProgram(GetFieldValueInJSONString(versionInfoJSON, "UpdatePath"), GetFieldValueInJSONString(versionInfoJSON, "UpdateHash"));
                } else {
                    AddToLog("Authenticating...");

                    AddWebView2Body("Authenticating", "<h2 style='text-align:center'>Connecting...<br />Authenticating...</h2>");
                }
            } catch (WebException err) {
                if (!WebView2.IsDisposed) {
                    // The check uses the value before the increment. Failures 1 to 3 show numbered
                    // messages, failure 4 shows the network message, and all four retry. At the
                    // fifth failure retries becomes 5 and one of the branches below is taken.
                    if (retries++ < 4) {
                        string message;

                        switch (retries) {
                            case 1:
                                message = "Connection failed on the first try - Trying again...";
                                break;
                            case 2:
                                message = "Connection failed on the second try - Trying again...";
                                break;
                            case 3:
                                message = "Connection failed on the third try - Trying again...";
                                break;
                            default:
                                message = "Connection failed - Please check your network";
                                break;
                        }

                        AddToLog(message);

                        AddWebView2Body("Connecting Again", "<h2 style='text-align:center'>" + message + "</h2>");

                        // The retry page title "Connecting Again" matches no case in
                        // WebView2_NavigationCompleted, so the retry is scheduled here with a
                        // one-second delay.
                        Timer.Tag      = "VersionCheck()";
                        Timer.Interval = 1000;
                        Timer.Enabled  = true;
                    } else if (err.Message.StartsWith("The remote name could not be resolved:")) {
                        MessageBox.Show("There was an issue connecting with Vault. Make sure you have an internet connection and that you can access the Microsoft Edge browser. Close the Vault program completely and try opening again. If the issue persists, please contact your time clock administrator.", AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        ExitApplication(null, null);
                    } else {
                        // Not a "could not resolve" related issue - report it
                        ErrorReport("VersionCheck - " + retries.ToString(Thread.CurrentThread.CurrentCulture) + " retries", err);
                    }
                }
            } catch (Exception err) {
                ErrorReport("VersionCheck", err);
            }
        }

        /// <summary>
        /// Checks the stored login and password with the server. On success it loads the "Loading"
        /// page, whose title leads to ShowWebView2; otherwise it shows the activation screen.
        /// </summary>
        private void Authenticate() {
            try {
                companyLogin = Reg.GetValueString(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin);
                string browserPassword = Reg.GetValueString(Reg.Hive.CurrentUser, VaultRegPath, VaultPassword);

                // A stored value of exactly 40 characters gets CreateSHA1Salt appended; any other
                // length gets CreateSalt.
                if (CheckPassword(companyLogin, browserPassword + (browserPassword.Length.Equals(40) ? Security.CreateSHA1Salt() : Security.CreateSalt()), "Program start on " + hostName, out username)) {
                    if (browserPassword.Length.Equals(40)) {
                        // For a 40-character value a second "Reauthorize" call returns a
                        // replacement, which is stored as its CreateHash and reported through
                        // Browser.Function0. Later starts then take the CreateSalt path.
                        if (CheckPassword(companyLogin, browserPassword + Security.CreateSHA1Salt(), "Reauthorize", out browserPassword)) {
                            Reg.SetValue(Reg.Hive.CurrentUser, VaultRegPath, VaultPassword, Security.CreateHash(browserPassword));

                            using (Browser sendReport = new Browser()) {
                                sendReport.UserAgent = "Vault/" + Application.ProductVersion;

                                sendReport.Function0("Old browserPassword.Length is still used");
                            }
                        }
                    }

                    AddToLog("Loading...");

                    AddWebView2Body("Loading", "<h2 style='text-align:center'>Connecting...<br />Authenticating...<br />Loading...</h2>");
                } else {
                    ShowActivationScreen();
                }
            } catch (Exception err) {
                // ErrorReport shows its message and calls ExitApplication before the activation
                // screen is shown.
                ErrorReport("Check password with Function4", err);

                ShowActivationScreen();
            }
        }

        /// <summary>
        /// Lays out the setup group boxes in a column starting at the top. Kiosk mode centers them
        /// in the full window; otherwise the window is shrunk to fit them.
        /// </summary>
        private void ShowSetupScreen() {
            HideAll();
            Text = "Vault Setup";

            if (!OperatingModeGroupBox.IsDisposed && !ProgramAccessGroupBox.IsDisposed && !ExitPanel.IsDisposed && !SetModeButton.IsDisposed && !DedicatedComputerRadioButton.IsDisposed &&
                !ApplicationRadioButton.IsDisposed && !LogoutButton.IsDisposed && !ShutdownButton.IsDisposed && !ExitSetupButton.IsDisposed) {
                OperatingModeGroupBox.Top = 0;

                // Reads the Shell value again instead of using isKioskMode, so the Remove box
                // shows as soon as the registry changes, without a restart.
                ProgramAccessGroupBox.Visible = !Reg.IsValueSet(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath);

                if (ProgramAccessGroupBox.Visible) {
                    // Example with the designer heights 111, 49 and 75: Program Access sits at
                    // 111, the exit panel at 160, and the content ends at 235.
                    ProgramAccessGroupBox.Top = OperatingModeGroupBox.Top + OperatingModeGroupBox.Height;
                    ExitPanel.Top             = ProgramAccessGroupBox.Top + ProgramAccessGroupBox.Height;
                } else {
                    ExitPanel.Top = OperatingModeGroupBox.Top + OperatingModeGroupBox.Height;
                }

                SetModeButton.Left = OperatingModeGroupBox.Width / 2 - SetModeButton.Width / 2;

                if (isKioskMode) {
                    // Example: a window 1920 pixels wide and a 367-pixel box gives Left = 960 -
                    // 183 = 777.
                    OperatingModeGroupBox.Left  = Width / 2 - OperatingModeGroupBox.Width / 2;
                    ProgramAccessGroupBox.Left  = Width / 2 - ProgramAccessGroupBox.Width / 2;
                    ExitPanel.Left              = Width / 2 - ExitPanel.Width / 2;

                    DedicatedComputerRadioButton.Select();
                } else {
                    OperatingModeGroupBox.Left = 0;
                    ProgramAccessGroupBox.Left = 0;
                    ExitPanel.Left             = 0;

                    ApplicationRadioButton.Select();

                    ExitSetupButton.Left = ExitPanel.Width / 2 - ExitSetupButton.Width / 2;
                    LogoutButton.Visible = false;
                    ShutdownButton.Visible = false;

                    ClearSize();

                    // Continuing the example: the client area becomes 367x235, or 367x186 when
                    // Program Access is hidden.
                    ClientSize = new Size(OperatingModeGroupBox.Width, ExitPanel.Top + ExitPanel.Height);
                    
                    FormBorderStyle = FormBorderStyle.FixedSingle;
                    MaximizeBox = false;
                }

                OperatingModeGroupBox.Visible = true;
                // Cleared after the layout so the button starts disabled;
                // ApplicationRadioButton_CheckedChanged enables it when the selection changes.
                SetModeButton.Enabled       = false;
                ExitPanel.Visible             = true;
            }
        }

        /// <summary>
        /// Shows the menu and the browser at the saved size, then navigates to the login page. The
        /// two try blocks let a layout failure be reported separately from a navigation failure.
        /// </summary>
        private void ShowWebView2() {
            try {
                HideAll();
                SetSize();

                MenuStrip.Visible = true;

                if (!WebView2.IsDisposed) {
                    WebView2.Visible = true;
                    WebView2.Width   = ClientSize.Width;
                    WebView2.Height  = ClientSize.Height - MenuStrip.Height;
                }
            } catch (Exception err) {
                ErrorReport("ShowWebView2() setup", err);
            }

            try {
                if (!WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                    // The query string "?Name=Value" is appended to LoginPage on every navigation.
                    WebView2.CoreWebView2.Navigate(LoginPage + "?Name=Value");
                }
            } catch (Exception err) {
                ErrorReport("ShowWebView2() WebView2.Navigate(https://timeclock.albetix.com/Login)", err);
            }
        }

        /// <summary>
        /// Checks the setup code and opens the setup screen on success.
        /// </summary>
        private void SetupPasswordSetupButton_Click(object sender, EventArgs e) {
            try {
                if (!SetupPasswordTextBox.IsDisposed) {
                    // The login can still be empty when setup is reached before Authenticate has
                    // run, as on Main_Load's kiosk administrator path, so it is read from the
                    // registry.
                    if (string.IsNullOrEmpty(companyLogin)) {
                        companyLogin = Reg.GetValueString(Reg.Hive.CurrentUser, VaultRegPath, VaultCompanyLogin);
                    }

                    // The code is sent in the same hash-plus-salt form as in
                    // GrantAccessButton_Click; the returned value is not used.
                    if (CheckPassword(companyLogin, (Security.CreateHash(SetupPasswordTextBox.Text) + Security.CreateSalt()), "Enter setup on " + hostName, out string setPasswordReturn)) {
                        SetupPasswordTextBox.Text = string.Empty;

                        ShowSetupScreen();
                    } else {
                        MessageBox.Show("Code not found", "Vault Setup Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } catch (Exception err) {
                ErrorReport("SetupPasswordSetupButton_Click", err);
            }
        }

        /// <summary>
        /// Reached from the Setup menu item, its Ctrl+S shortcut, and Main_Load's kiosk
        /// administrator path. It shows the code prompt before any setup controls.
        /// </summary>
        private void SetupToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                HideAll();
                ClearSize();

                Text = "Vault Setup Login";

                if (!SetupPasswordPanel.IsDisposed && !SetupPasswordTextBox.IsDisposed && !SetupPasswordSetupButton.IsDisposed) {
                    if (isKioskMode || WindowState.Equals(FormWindowState.Maximized)) {
                        // Example: a window 1920 pixels wide and the 400-pixel panel give Left =
                        // 760. In this case Top is left where it was.
                        SetupPasswordPanel.Left = (Width / 2) - (SetupPasswordPanel.Width / 2);
                    } else {
                        ClientSize = new Size(SetupPasswordPanel.Width, SetupPasswordPanel.Height);

                        FormBorderStyle = FormBorderStyle.FixedSingle;
                        MaximizeBox     = false;
                        SetupPasswordPanel.Top  = 0;
                        SetupPasswordPanel.Left = 0;
                    }

                    SetupPasswordPanel.Visible = true;

                    SetupPasswordTextBox.Focus();

                    AcceptButton = SetupPasswordSetupButton;
                }
            } catch (Exception err) {
                ErrorReport("SetupToolStripMenuItem_Click", err);
            }
        }

        private void SetupPasswordCancelGrantAccessButton_Click(object sender, EventArgs e) {
            ShowWebView2();
        }

        /// <summary>
        /// Shared by both radio buttons, so any change of selection enables Set Mode.
        /// </summary>
        private void ApplicationRadioButton_CheckedChanged(object sender, EventArgs e) {
            if (!SetModeButton.IsDisposed) {
                SetModeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Needs administrator rights. It writes or removes three HKCU values that turn the
        /// dedicated-computer setup on or off, then swaps the Set Mode button for Reboot.
        /// </summary>
        private void SetModeButton_Click(object sender, EventArgs e) {
            try {
                if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator)) {
                    if (!DedicatedComputerRadioButton.IsDisposed) {
                        try {
                            if (DedicatedComputerRadioButton.Checked) {
                                // The three values are written in order. An exception at any point
                                // shows the blocked message and returns, leaving values written
                                // before it in place.
                                Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", "DisableTaskMgr", 1);
                                Reg.SetValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath);
                                Reg.SetValue(Reg.Hive.CurrentUser, "Keyboard Layout", "Scancode Map", new byte[24] { 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 0, 91, 224, 0, 0, 92, 224, 0, 0, 0, 0});
                            } else {
                                // Clearing the mode deletes the same three values that the
                                // dedicated branch writes.
                                Reg.DeleteValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", "DisableTaskMgr");
                                Reg.DeleteValue(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell");
                                Reg.DeleteValue(Reg.Hive.CurrentUser, "Keyboard Layout", "Scancode Map");
                            }
                        } catch {
                            MessageBox.Show("The update was blocked by your Operating System.", "Vault Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }

                        // Redoes size and layout. isKioskMode is still its start-up value, so the
                        // layout matches the mode this session started in.
                        SetSize();
                        ShowSetupScreen();

                        // Only Reboot is offered from here on, centered where Set Mode was.
                        RebootButton.Visible          = true;
                        SetModeButton.Visible       = false;

                        RebootButton.Left = OperatingModeGroupBox.Width / 2 - RebootButton.Width / 2;

                        MessageBox.Show("A reboot is required to complete the change", "Vault Setup", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                } else if (MessageBox.Show("Vault requires administrative privileges to update the Operating Mode.\r\n" +
                                           "Would you like to start this program with administrative privileges now?",
                                "Restart with administrative privileges?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1).Equals(DialogResult.Yes)) {
                    RestartAsAdmin();
                }
            } catch (Exception err) {
                ErrorReport("SetModeButton_Click", err);
            }
        }

        /// <summary>
        /// Deletes the stored password and returns to activation. The delete is attempted only when
        /// the Shell value does not point at this executable; otherwise, or if the delete reports
        /// failure, a warning is shown.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e) {
            try {
                if (Reg.IsValueSet(Reg.Hive.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell", Application.ExecutablePath) || !Reg.DeleteValue(Reg.Hive.CurrentUser, VaultRegPath,
                        VaultPassword)) {
                    MessageBox.Show("Unable to remove password.", "Vault Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else {
                    ShowActivationScreen();
                }
            } catch (Exception err) {
                ErrorReport("RemoveButton_Click", err);
            }
        }

        private void LogoutButton_Click(object sender, EventArgs e) {
            Computer.Logout();
        }

        private void RebootButton_Click(object sender, EventArgs e) {
            Computer.Reboot();
        }

        private void ShutdownButton_Click(object sender, EventArgs e) {
            Computer.ShutDown();
        }

        private void ExitSetupButton_Click(object sender, EventArgs e) {
            ShowWebView2();
        }

        /// <summary>
        /// Dispatches the step named in Timer.Tag. NavigationCompleted and VersionCheck choose the
        /// step and its delay.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e) {
            try {
                // Disabled first so each scheduled step runs once; the step may set the timer
                // again for the next one.
                Timer.Enabled = false;
                Application.DoEvents();

                switch ((string) Timer.Tag) {
                    case "VersionCheck()":
                        VersionCheck();

                        break;
                    case "Authenticate()":
                        Authenticate();

                        break;
                    // "NoNetwork" leads to the same step as "ShowWebView2()".
                    case "ShowWebView2()":
                    case "NoNetwork":
                        ShowWebView2();

                        break;
                }
            } catch (Exception err) {
                ErrorReport("Timer_Tick", err);
            }
        }

        /// <summary>
        /// Shows the product version and the FullName string from OSVersionInfo.
        /// </summary>
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
            MessageBox.Show("Vault" + 
                            "\r\nVersion: " + Application.ProductVersion +
                            "\r\n\r\nProvided By:" +
                            "\r\nhttps://syvelin.com" +
                            "\r\n\r\nDetected OS:" +
                            "\r\n" + OSVersionInfo.GetOSVersionInfo().FullName,
                "About the Vault");
        }

        /// <summary>
        /// Shows the startup log with its HTML breaks turned into newlines; the menu item is hidden
        /// in the designer.
        /// </summary>
        private void StartupLogToolStripMenuItem_Click(object sender, EventArgs e) {
            MessageBox.Show(startupLog.ToString().Replace("<br />", Environment.NewLine));
        }

        /// <summary>
        /// Opens the page's own print dialog through script; nothing happens while CoreWebView2 is
        /// null.
        /// </summary>
        private async void PrintDialogToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                await WebView2.CoreWebView2.ExecuteScriptAsync("window.print();");
            }
        }

        /// <summary>
        /// Only shows instructions; the link opens nothing.
        /// </summary>
        private void LinkKeyCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            MessageBox.Show("Tell your Admin to follow these steps:" + 
                            "\r\n\r\n1. Log in as Admin" +
                            "\r\n2. Go to the Setup tab" + 
                            "\r\n3. Go to the Clock In Restriction page" +
                            "\r\n4. Click the \"Display Code\" button",
                            "Need a Key Code?", 
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// In kiosk mode Computer.Logout is called before Application.Exit. The activation Cancel
        /// button, the Exit menu item, ErrorReport and UpdateProgram all end here.
        /// </summary>
        private void ExitApplication(object sender, EventArgs e) {
            if (isKioskMode) {
                Computer.Logout();
            }

            Application.Exit();
        }

        /// <summary>
        /// Hides every screen element without touching size or border style; callers follow it with
        /// a Show method and SetSize or ClearSize.
        /// </summary>
        private void HideAll() {
            try {
                MenuStrip.Visible = false;

                if (!WebView2.IsDisposed) {
                    WebView2.Visible = false;
                }

                ActivatePanel.Visible    = false;
                SetupPasswordPanel.Visible = false;
                OperatingModeGroupBox.Visible = false;
                ProgramAccessGroupBox.Visible   = false;
                ExitPanel.Visible             = false;
            } catch (Exception err) {
                ErrorReport("HideAll()", err);
            }
        }

        /// <summary>
        /// Kiosk mode locks a maximized, borderless-to-resize window with no Exit item or context
        /// menus; otherwise the window is sizable with the saved size.
        /// </summary>
        private void SetSize() {
            ClearSize(); // Prevent setting a size constraint if another one is already in place.

            try {
                if (isKioskMode) {
                    ControlBox      = false;
                    WindowState     = FormWindowState.Maximized;
                    // Setting both limits to the current size prevents resizing while in kiosk
                    // mode.
                    MinimumSize     = new Size(Width, Height);
                    MaximumSize     = new Size(Width, Height);
                    FormBorderStyle = FormBorderStyle.FixedSingle;

                    ExitToolStripMenuItem.Visible = false;

                    if (WebView2 != null && !WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                        WebView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                    }
                } else {
                    ControlBox      = true;
                    WindowState     = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.Sizable;

                    ExitToolStripMenuItem.Visible = true;

                    if (WebView2 != null && !WebView2.IsDisposed && WebView2.CoreWebView2 != null) {
                        WebView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = true;
                    }

                    int width = Reg.GetValueDWord(Reg.Hive.CurrentUser, VaultRegPath, VaultWidth),
                        height = Reg.GetValueDWord(Reg.Hive.CurrentUser, VaultRegPath, VaultHeight);

                    // Stored sizes below the floors are replaced. Example: a stored width of 300
                    // becomes 800 and a stored height of 500 becomes 632, while 1024x768 is kept.
                    Width  = width >= 360 ? width : 800;
                    Height = height >= 600 ? height : 632;
                }
            } catch (Exception err) {
                ErrorReport("SetSize()", err);
            }
        }

        /// <summary>
        /// A zero size for the minimum and maximum removes the limits, so later sizing by the Show
        /// methods is not blocked by the kiosk lock.
        /// </summary>
        private void ClearSize() {
            try {
                MinimumSize = new Size(0, 0);
                MaximumSize = new Size(0, 0);
                MaximizeBox = true;
            } catch (Exception err) {
                ErrorReport("ClearSize()", err);
            }
        }

        /// <summary>
        /// Starts a new copy of the executable with the runas verb and exits this one.
        /// </summary>
        private static void RestartAsAdmin() {
            try {
                using (Process.Start(new ProcessStartInfo(Application.ExecutablePath) { Verb = "runas" })) {
                    Application.Exit();
                }
            } catch (Win32Exception err) when (err.NativeErrorCode == 1223) {
                // ERROR_CANCELLED: the user declined the elevation prompt, so Vault goes on as it is.
            }
        }

        /// <summary>
        /// Entries are stamped with the general date format of Security.ServerCulture and end in an
        /// HTML break.
        /// </summary>
        private void AddToLog(string log) {
            startupLog.Append(DateTime.Now.ToString("G", Security.ServerCulture) + ": " + log + "<br />");
        }

        /// <summary>
        /// The title becomes the DocumentTitle that WebView2_NavigationCompleted switches on, so it
        /// must match one of those cases to move the chain on. The background D6D8DC equals the
        /// form's color 214,216,220.
        /// </summary>
        private void AddWebView2Body(string title, string body) {
            if (!WebView2.IsDisposed) {
                WebView2.NavigateToString("<!DOCTYPE html><html><head><title>" + title + "</title></head><body style='background-color:#D6D8DC'>" + body + "</body></html>");
            }
        }

        /// <summary>
        /// Reads a field with a minimal text search, without a JSON parser. Example: for
        /// {"MinVersion":"1.2.0","UpdatePath":"/x.msi"} and MinVersion, the result is 1.2.0.
        /// </summary>
        public static string GetFieldValueInJSONString(string stringJSON, string field) {
            // Returns an empty string for empty input or when neither the quoted nor the bare form
            // of the field name followed by a colon appears.
            if (string.IsNullOrEmpty(stringJSON) || string.IsNullOrEmpty(field) || (!stringJSON.Contains("\"" + field + "\":") && !stringJSON.Contains(field + ":"))) {
                return string.Empty;
            }

            // Finds the first match of the quoted key when present, otherwise the bare key, and
            // starts just after the next colon. The value is read from the character directly
            // after that colon.
            int startPosition = stringJSON.IndexOf(":", stringJSON.IndexOf(stringJSON.Contains("\"" + field + "\":") ? "\"" + field + "\":" : field + ":", StringComparison.Ordinal), StringComparison.Ordinal) + 1;
            // A quoted value ends just after its closing quote. Any other value ends at the next
            // comma if one remains anywhere after the start, otherwise at the next closing brace.
            // Example: {"a":5} gives 5.
            int end           = (stringJSON[startPosition].Equals('"') ? stringJSON.IndexOf("\"", startPosition + 1, StringComparison.Ordinal) + 1 : (stringJSON.Substring(startPosition).Contains(",") ? stringJSON.IndexOf(",", startPosition, StringComparison.Ordinal) : stringJSON.IndexOf("}", startPosition, StringComparison.Ordinal)));

            // When an unquoted value has neither a comma nor a closing brace after it, end is -1
            // and an empty string is returned. Surrounding quotes are trimmed from the result.
            if (end >= 0) {
                return stringJSON.Substring(startPosition, end - startPosition).Trim('"');
            }

            return string.Empty;
        }

        /// <summary>
        /// Routes unhandled UI-thread exceptions into ErrorReport, so they also end the
        /// application.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
            ErrorReport("Application_ThreadException", e.Exception);
        }

        /// <summary>
        /// Builds an HTML report with the versions, host, user fields, exception details and
        /// startup log, and sends it through Browser.Function0. Every call ends with a message box
        /// and ExitApplication.
        /// </summary>
        private void ErrorReport(string codeLocation, Exception exc) {
            try {
                StringBuilder sbMessage = new StringBuilder(DateTime.Now.ToString("G", Security.ServerCulture) + " Error...<br />");

                sbMessage.Append("<br />Vault Version=" + Application.ProductVersion);
                sbMessage.Append("<br />OS Version=" + OSVersionInfo.GetOSVersionInfo().FullName);
                sbMessage.Append("<br />Code Location=" + codeLocation);
                sbMessage.Append("<br />");
                sbMessage.Append("<br />HostName=" + Environment.MachineName);
                sbMessage.Append("<br />CompanyLogin=" + companyLogin);
                sbMessage.Append("<br />Set Username=" + username);
                sbMessage.Append("<br />");
                sbMessage.Append("<br />Exception");
                sbMessage.Append("<br />Source=" + exc.Source);
                sbMessage.Append("<br />TargetSite=" + exc.TargetSite);
                sbMessage.Append("<br />HelpLink=" + exc.HelpLink);

                if (exc.Data.Count > 0) {
                    sbMessage.Append("<br />Data:");

                    foreach (DictionaryEntry dictionaryEntry in exc.Data) {
                        sbMessage.Append("<br />&nbsp;&nbsp;&nbsp;&nbsp;Key=" + dictionaryEntry.Key + ", Value=" + dictionaryEntry.Value);
                    }
                }

                sbMessage.Append("<br />GetType()=" + exc.GetType());
                sbMessage.Append("<br />Message=" + exc.Message);
                sbMessage.Append("<br />StackTrace<br />" + exc.StackTrace);

                if (exc.InnerException != null) {
                    sbMessage.Append("<br />");
                    sbMessage.Append("<br />InnerException");
                    sbMessage.Append("<br />Source=" + exc.InnerException.Source);
                    sbMessage.Append("<br />TargetSite=" + exc.InnerException.TargetSite);
                    sbMessage.Append("<br />HelpLink=" + exc.InnerException.HelpLink);

                    if (exc.InnerException.Data.Count > 0) {
                        sbMessage.Append("<br />Data:");

                        foreach (DictionaryEntry dictionaryEntry in exc.InnerException.Data) {
                            sbMessage.Append("<br />&nbsp;&nbsp;&nbsp;&nbsp;Key=" + dictionaryEntry.Key + ", Value=" + dictionaryEntry.Value);
                        }
                    }

                    sbMessage.Append("<br />GetType()=" + exc.InnerException.GetType());
                    sbMessage.Append("<br />Message=" + exc.InnerException.Message);
                    sbMessage.Append("<br />StackTrace<br />" + exc.InnerException.StackTrace);
                    sbMessage.Append("<br />");
                    // The full exc.ToString text is added only when an inner exception exists.
                    sbMessage.Append("<br />exc.ToString()<br />" + exc.ToString());
                }

                sbMessage.Append("<br /><br />");
                sbMessage.Append(startupLog);

                // Any failure while building or sending the report is swallowed by the empty
                // catch.
                using (Browser sendReport = new Browser()) {
                    sendReport.UserAgent = "Vault/" + Application.ProductVersion;

                    sendReport.Function0(sbMessage.ToString());
                }
            } catch {
                // Ignored
            } finally {
                // Runs whether or not the report was sent, so each reported error closes the
                // application and, in kiosk mode, logs the user off.
                MessageBox.Show("There was an issue connecting with Vault. Make sure you have an internet connection and that you can access the Microsoft Edge browser. Close the Vault program completely and try opening again. If the issue persists, please contact your time clock administrator.", AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                ExitApplication(null, null);
            }
        }

        /// <summary>
        /// Returns the raw text from Browser.Function1; VersionCheck reads MinVersion,
        /// CurrentVersion, UpdatePath and UpdateHash from it.
        /// </summary>
        private static string GetVersionInfo() {
            using (Browser getVersionInfo = new Browser()) {
                getVersionInfo.UserAgent = "Vault/" + Application.ProductVersion;

                return getVersionInfo.Function1();
            }
        }

        /// <summary>
        /// Creates a new Browser for each call with the Vault user agent and returns the result and
        /// out value of its Function4 unchanged.
        /// </summary>
        private static bool CheckPassword(string companyLogin, string hashedPassword, string logEntry, out string outValue) {
            using (Browser checkPassword = new Browser()) {
                checkPassword.UserAgent = "Vault/" + Application.ProductVersion;

                return checkPassword.Function4(companyLogin, hashedPassword, logEntry, out outValue);
            }
        }
    }
}
