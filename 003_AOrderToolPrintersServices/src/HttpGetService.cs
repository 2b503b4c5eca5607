/*
 * Reads settings pages and the address book from the printer's web interface, using the session
 * obtained at login. Every method builds its own cookie container, handler and HttpClient, with a
 * base address made of PrefixAdress plus a section folder, and then requests a .cgi page relative
 * to that address. Nothing is shared between calls, and the client and handler are disposed when
 * each method returns. Settings reads time out after 30 seconds and, except for GetFolderData's
 * 404 case, throw on any non-success status.
 */
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.Models;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace A_OrderTool.Printers.Services
{
    /// <summary>
    /// Service for managing HTTP GET requests.
    /// </summary>
    public class HttpGetService : IHttpGetService
    {
        /// <summary>
        /// Retrieves network settings from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>HTML response of the settings page.</returns>
        public async Task<string> GetNetworkSettings(LoginResult loginResult)
        {
            // The trailing slash matters: relative request paths resolve inside the folder, so
            // getTcp.cgi becomes .../websys/netw/getTcp.cgi.
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/netw/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            client.Timeout = TimeSpan.FromSeconds(30);

            // GetStringAsync throws HttpRequestException for a non-success status, so the caller
            // receives either the page text or an exception.
            return await client.GetStringAsync("getTcp.cgi");
        }

        /// <summary>
        /// Retrieves proxy settings from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>HTML response of the settings page.</returns>
        public async Task<string> GetProxySettings(LoginResult loginResult)
        {
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/atRemote/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            client.Timeout = TimeSpan.FromSeconds(30);

            return await client.GetStringAsync("atRemoteProxyGet.cgi");
        }

        /// <summary>
        /// Retrieves smtp settings from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>HTML response of the settings page.</returns>
        public async Task<string> GetSmtpSettings(LoginResult loginResult)
        {
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/deliMail/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            client.Timeout = TimeSpan.FromSeconds(30);

            return await client.GetStringAsync("mailConfGet.cgi");
        }

        /// <summary>
        /// Retrieves folder access data from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>HTML response of the settings page.</returns>
        public async Task<string> GetFolderData(LoginResult loginResult)
        {
            // Folder data is read from the same deliMail folder as the SMTP settings, only from a
            // different page.
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/deliMail/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            client.Timeout = TimeSpan.FromSeconds(30);

            var response = await client.GetAsync("deliConfGet.cgi");
            // A 404 is not treated as an error: the method returns the text "NotFound" in place of
            // a page, so callers must test for that string before parsing. Any other failure
            // status throws.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return HttpStatusCode.NotFound.ToString();
            }

            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Retrieves tray data from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>HTML response of the settings page.</returns>
        public async Task<string> GetTrayConfiguration(LoginResult loginResult)
        {
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/config/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            client.Timeout = TimeSpan.FromSeconds(30);

            return await client.GetStringAsync("getPaperConfig.cgi");
        }

        /// <summary>
        /// Retrieves addressbook data from the printer.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <param name="path">Application base folder.</param>
        /// <returns>HTTP response containing the addressbook file.</returns>
        public async Task<HttpResponseMessage> GetAddressbook(LoginResult loginResult, string path)
        {
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/address/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            // No timeout is set for the address book, so HttpClient's default of 100 seconds
            // applies.
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };
            // The list page is requested first and its response discarded; only the download that
            // follows is returned.
            await client.GetAsync("adrsList.cgi");
            // The response is returned without a status check, so the caller must inspect it.
            // GetAsync buffers the whole body by default, so the content stays readable after the
            // client is disposed at method exit.
            return await client.GetAsync("adrsFileDownload.cgi/RALVIRIX_addr.udf");
        }

        /// <summary>
        /// Waits until network settings become available after a printer reset.
        /// </summary>
        /// <param name="loginResult">The login information.</param>
        /// <returns>A task representing the wait operation.</returns>
        public async Task WaitForNetworkSettings(LoginResult loginResult)
        {
            var baseAddress = new Uri(loginResult.PrefixAdress + @"/web/entry/en/websys/netw/");
            var cookieContainer = CreateCookieContainer(loginResult, baseAddress);
            using var handler = CreateClientHandler(cookieContainer, loginResult.UseSsl);
            using var client = new HttpClient(handler) { BaseAddress = baseAddress };

            // Makes up to ten attempts with a one-second pause after each failure. Any exception,
            // including the one EnsureSuccessStatusCode throws for a failure status, counts as a
            // failure, and the method returns on the first success.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    var getResult = await client.GetAsync("getTcp.cgi");
                    getResult.EnsureSuccessStatusCode();
                    return;
                }
                catch (Exception)
                {
                    // Wait and retry
                    Thread.Sleep(1000);
                }
            }
            // If we can't reach the printer after 10 attempts, we'll just return and let the next operation potentially fail
        }

        /// <summary>
        /// Each call gets a new container holding two cookies added for baseAddress: the session
        /// cookie wimsesid, taken from loginResult.Wimsideid, and a fixed cookieOnOffChecker cookie
        /// set to on.
        /// </summary>
        private CookieContainer CreateCookieContainer(LoginResult loginResult, Uri baseAddress)
        {
            var cookieContainer = new CookieContainer();
            cookieContainer.Add(baseAddress, new Cookie("cookieOnOffChecker", "on"));
            cookieContainer.Add(baseAddress, new Cookie("wimsesid", loginResult.Wimsideid));
            return cookieContainer;
        }

        /// <summary>
        /// Attaches the per-call cookies to a new handler, which the calling method then owns and
        /// disposes through its using declaration.
        /// </summary>
        private HttpClientHandler CreateClientHandler(CookieContainer cookieContainer, bool UseSsl)
        {
            var handler = new HttpClientHandler
            {
                CookieContainer = cookieContainer
            };
            if (UseSsl)
            {
                handler.ServerCertificateCustomValidationCallback = (message, cert, chain, sslPolicyErrors) => true;
            }
            return handler;
        }
    }
}
