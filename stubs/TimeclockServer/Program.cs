// Stand-in for the time clock site and its web service (Browser.asmx): an HttpListener on 127.0.0.1 that answers
// from timeclock.txt beside it and writes every call it gets to standard output, its log.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Vault;

namespace TimeclockServer {
    internal static class Program {
        private const string UpdatePath = "/Downloads/VaultSetup.msi";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "https://timeclock.albetix.com/";
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        // Which of a company's fields (company login, key code, deauthorization code, browser password, login name)
        // a log entry checks the password against, and which one it answers with.
        private static readonly (string LogEntry, int Secret, int Answer)[] Checks = {
            ("Access granted on ", 1, 3),
            ("Program start on ", 3, 4),
            ("Reauthorize", 3, 3),
            ("Enter setup on ", 2, 2)
        };

        private static void Main(string[] args) {
            using (HttpListener listener = new HttpListener()) {
                listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
                listener.Start();
                Console.WriteLine("Listening on http://127.0.0.1:" + args[0]);

                while (true) {
                    HttpListenerContext context = listener.GetContext();

                    try {
                        Handle(context.Request, context.Response);
                    } catch (Exception err) {
                        Console.WriteLine(err);
                        context.Response.StatusCode = 500;
                    } finally {
                        context.Response.Close();
                    }
                }
            }
        }

        private static void Handle(HttpListenerRequest request, HttpListenerResponse response) {
            string path = request.Url.AbsolutePath;

            if (request.HttpMethod == "POST" && path == "/Browser.asmx") {
                XElement call = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
                Write(response, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", Answer(call))).ToString()));
            } else if (path == "/Login") {
                Write(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><title>Login</title></head><body><h2>Login</h2>" +
                                             "<p>Computer: " + WebUtility.HtmlEncode(request.Headers["user_host"]) + "</p>" +
                                             "<p>Company: " + WebUtility.HtmlEncode(request.Headers["company_login"]) + "</p>" +
                                             "<p>Login name: " + WebUtility.HtmlEncode(request.Headers["login_name"]) + "</p>" +
                                             "<p>User agent: " + WebUtility.HtmlEncode(request.UserAgent) + "</p></body></html>"));
            } else if (path.StartsWith("/Downloads/") && File.Exists(Download(path))) {
                Write(response, "application/octet-stream", File.ReadAllBytes(Download(path)));
            } else {
                response.StatusCode = 404;
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] content) {
            response.ContentType = contentType;
            response.OutputStream.Write(content, 0, content.Length);
        }

        private static XElement Answer(XElement call) {
            string method = call.Name.LocalName;
            XElement answer = new XElement(Service + (method + "Response"));

            switch (method) {
                case "Function0":
                    Console.WriteLine("Function0: " + Argument(call, "message"));

                    break;
                case "Function1":
                    string json = "{\"MinVersion\":\"" + Setting("MinVersion") + "\",\"CurrentVersion\":\"" + Setting("CurrentVersion") +
                                  "\",\"UpdatePath\":\"" + UpdatePath + "\",\"UpdateHash\":\"" + FileHash(Download(UpdatePath)) + "\"}";
                    Console.WriteLine("Function1: " + json);
                    answer.Add(new XElement(Service + "Function1Result", json));

                    break;
                case "Function4":
                    string companyLogin = Argument(call, "companyLogin"), hashedPassword = Argument(call, "hashedPassword"), logEntry = Argument(call, "logEntry");
                    string[] company = Data().Where(line => line.StartsWith("Company=")).Select(line => line.Substring(8).Split(',')).FirstOrDefault(fields => fields[0] == companyLogin);
                    var check = Checks.FirstOrDefault(entry => logEntry.StartsWith(entry.LogEntry));
                    bool granted = company != null && check.LogEntry != null &&
                                   (hashedPassword == Security.CreateHash(company[check.Secret]) + Security.CreateSalt() ||
                                    hashedPassword == Sha1Hash(company[check.Secret]) + Security.CreateSHA1Salt());
                    Console.WriteLine("Function4 " + companyLogin + ": " + logEntry + " -> " + granted);
                    answer.Add(new XElement(Service + "Function4Result", granted), new XElement(Service + "outValue", granted ? company[check.Answer] : string.Empty));

                    break;
                default:
                    throw new NotSupportedException(method);
            }

            return answer;
        }

        private static string Argument(XElement call, string name) {
            return (string) call.Element(Service + name) ?? string.Empty;
        }

        private static string[] Data() {
            return File.ReadAllLines(Path.Combine(Folder, "timeclock.txt")).Where(line => !line.StartsWith("#")).ToArray();
        }

        private static string Setting(string name) {
            return Data().First(line => line.StartsWith(name + "=")).Substring(name.Length + 1);
        }

        private static string Download(string path) {
            return Path.Combine(Folder, "Downloads", Path.GetFileName(path));
        }

        private static string FileHash(string file) {
            using (SHA256 sha256 = SHA256.Create()) {
                return BitConverter.ToString(sha256.ComputeHash(File.ReadAllBytes(file))).Replace("-", string.Empty);
            }
        }

        private static string Sha1Hash(string text) {
            using (SHA1 sha1 = SHA1.Create()) {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
            }
        }
    }
}
