using A_OrderTool.Shared.Models;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// Before reading printer info, the address should be confirmed with IsRalvirixPrinter. That
    /// method reports failure through its false result together with the error text, instead of
    /// throwing.
    /// </summary>
    public interface ISnmpService
    {
        /// <summary>
        /// Ermittelt per SNMP ob die antwortende Adresse zu einen Ralvirix-Drucker gehört
        /// </summary>
        /// <param name="ip">Ip welche per SNMP auf Ralvirix-Drucker geprüft werden soll</param>
        /// <param name="timeoutMilliseconds">Wie lange auf eine Rückmeldung gewartet werden soll</param>
        /// <param name="error">Bei einen Fehler wird die Fehlermeldung im String übergeben</param>
        /// <returns>True bei Ralvirix-Drucker gefunden, sonst False</returns>
        public bool IsRalvirixPrinter(string ip, int timeoutMilliseconds, out string error);

        /// <summary>
        /// Ermittelt per SNMP die Informationen des Druckers
        /// </summary>
        /// <param name="ip">IP des zu prüfenden Druckers</param>
        public PrinterInfo GetPrinterInfo(string ip);
    }
}
