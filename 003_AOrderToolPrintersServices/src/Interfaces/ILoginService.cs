using A_OrderTool.Shared.Models;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// The login must run before any get or post call, because all later requests depend on the
    /// cookies held in the returned LoginResult.
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Führt den Login-HTTP Post auf dem Drucker aus. Dadurch wird Zugriff auf alle danach folgenden Requests
        /// gewährt.
        /// </summary>
        /// <param name="ip">IP des Druckers</param>
        /// <param name="username">Benutzername zum Login am Portal des Druckers</param>
        /// <param name="password"> Passwort zum Einloggen im Portal am Drucker</param>
        public Task<LoginResult> Login(string ip, string username, string password);
    }
}
