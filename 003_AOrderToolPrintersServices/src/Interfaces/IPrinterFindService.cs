using A_OrderTool.Shared.Models;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// An address counts as a printer only after it has been checked for a Ralvirix device. When that
    /// fails, the reason is passed back through the error out parameter.
    /// </summary>
    public interface IPrinterFindService
    {
        /// <summary>
        /// Prüft, ob ein Ralvirix-Drucker am angegebenen Gerät, vorhanden ist.
        /// </summary>
        /// <param name="ip">Ip der zu prüfenden Adresse</param>
        /// <param name="timeoutMilliseconds">Timeout in Millisekunden für die Prüfung</param>
        /// <param name="error">gibt als out einen Fehler im String wieder falls ein Fehler gefunden wurde</param>
        /// <returns>Der gefundene Drucker</returns>
        public Printer FindPrinter(string ip, int timeoutMilliseconds, out string error);
        /// <summary>
        /// The scan of the local network can be stopped early through the token.
        /// </summary>
        public Task<List<string>> SearchIpAddresses(CancellationToken ct);
    }
}
