using A_OrderTool.Shared.Models;
using System.Net.Http;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// Every call needs a LoginResult from ILoginService.Login, because the printer portal only
    /// answers once the login cookies are set. The page getters return the raw HTML body, which
    /// still has to be parsed.
    /// </summary>
    public interface IHttpGetService
    {
        /// <summary>
        /// Holt die NetWorkSettings per HTTP GET (URL Vorgabe vom Drucker).
        /// </summary>
        /// <remarks>Gibt den html Body der Seite zrück</remarks>
        /// <param name="loginResult">Vorraussetzung, dass Cookies gesetzt wurde</param>
        Task<string> GetNetworkSettings(LoginResult loginResult);
        Task<string> GetProxySettings(LoginResult loginResult);
        Task<string> GetSmtpSettings(LoginResult loginResult);
        Task<string> GetFolderData(LoginResult loginResult);
        Task<string> GetTrayConfiguration(LoginResult loginResult);
        /// <summary>
        /// This is the only getter that returns the full response rather than the body, so the
        /// caller has to check the status and read the content itself.
        /// </summary>
        Task<HttpResponseMessage> GetAddressbook(LoginResult loginResult, string path);
        Task WaitForNetworkSettings(LoginResult loginResult);
    }
}
