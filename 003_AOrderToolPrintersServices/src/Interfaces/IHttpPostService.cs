using A_OrderTool.Shared.Models;
using System.Net.Http;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// Every post needs the cookies from a prior login and returns the printer's raw response, so
    /// the caller must check the status. Passwords are posted separately from the settings they
    /// belong to.
    /// </summary>
    public interface IHttpPostService
    {
        /// <summary>
        /// Versendet die angegebenen Netzwerkeinstellungen an den Drucker per HTTP POST.
        /// </summary>
        /// <param name="loginResult">Ergebnis des Login canuses mit gesetzten Cookies</param> 
        /// <param name="networkSettings">Zu setzenden NetworkEinstellungen</param>
        /// <returns>Antwort vom Drucker</returns>
        Task<HttpResponseMessage> PostNetworkSettings(LoginResult loginResult, NetworkSettings networkSettings);
        Task<HttpResponseMessage> PostProxySettings(LoginResult loginResult, ProxySettings proxySettings);
        Task<HttpResponseMessage> PostSmtpSettings(LoginResult loginResult, SmtpSettings smtpSettings);
        Task<HttpResponseMessage> PostFolderData(LoginResult loginResult, FolderData folderData);
        Task<HttpResponseMessage> PostTrayConfiguration(LoginResult loginResult, TrayConfiguration trayConfiguration);
        Task<HttpResponseMessage> PostAddressBook(LoginResult loginResult,string filePath);
        Task<HttpResponseMessage> PostProxyPassWord(LoginResult loginResult, string pswd);
        /// <summary>
        /// The type string picks which password the value is for. It corresponds to the type
        /// parameter of IFillImportService.FILLPassword.
        /// </summary>
        Task<HttpResponseMessage> PostSmtpPassWord(LoginResult loginResult, string pswd, string type);
        Task<HttpResponseMessage> PostFolderDataPassWord(LoginResult loginResult, string pswd, string type);
    }
}
