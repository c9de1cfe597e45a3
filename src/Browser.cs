/*
 * Calls the time clock SOAP web service through SoapHttpClientProtocol. The constructor points the
 * client at Main.Domain plus "/Browser.asmx". Each method sends its arguments by position under
 * the operation name given to Invoke and casts the reply. Function4 also returns a second value
 * through an out parameter.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Vault.com.albetix.timeclock {
    /// <summary>
    /// Client of the time clock web service (Browser.asmx) at Vault's Domain.
    /// </summary>
    [WebServiceBinding(Name = "BrowserSoap", Namespace = Namespace)]
    internal class Browser : SoapHttpClientProtocol {
        private const string Namespace = "https://timeclock.albetix.com/";

        public Browser() {
            // The URL is copied when the client is built, so Main.Domain must already hold its
            // value then; a later change does not reach an existing client.
            Url = Main.Domain + "/Browser.asmx";
        }

        [SoapDocumentMethod(Namespace + "Function0", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public void Function0(string message) {
            Invoke("Function0", new object[] { message });
        }

        [SoapDocumentMethod(Namespace + "Function1", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public string Function1() {
            return (string) Invoke("Function1", new object[0])[0];
        }

        [SoapDocumentMethod(Namespace + "Function4", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool Function4(string companyLogin, string hashedPassword, string logEntry, out string outValue) {
            // Invoke puts the return value first and the out parameters after it, so results[0] is
            // the bool result and results[1] the out string.
            object[] results = Invoke("Function4", new object[] { companyLogin, hashedPassword, logEntry });
            outValue = (string) results[1];

            return (bool) results[0];
        }
    }
}
