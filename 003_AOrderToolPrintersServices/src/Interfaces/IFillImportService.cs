using A_OrderTool.Shared.Models;

namespace A_OrderTool.Printers.Services.Interfaces
{
    /// <summary>
    /// Each Fill method adds settings to the given list of post parameters, and its return value is
    /// inverted: false means no error and true means an error was found. A caller that treats true
    /// as success reads every result the wrong way round. The list is passed by ref, so an
    /// implementation may replace the list itself, not only add entries to it.
    /// </summary>
    public interface IFillImportService
    {
        /// <summary>
        /// Füllt Netzwerkeinstellungen in PostParameter
        /// </summary>
        /// <param name="networkSettings">Die Netzwerkeinstellungen die in die PostParameter gefüllt werden sollen</param>
        /// <param name="postParameters">Die Liste in die die Netzwerkeinstellungen übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FillNetworkSettings(NetworkSettings networkSettings, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt Proxy Einstellungen in PostParameter
        /// </summary>
        /// <param name="proxySettings">Die Proxyeinstellungen die in die PostParameter gefüllt werden sollen</param>
        /// <param name="postParameters">Die Liste in die die Proxyeinstellungen übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FillProxySettings(ProxySettings proxySettings, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt Smtp Einstellungen in PostParameter
        /// </summary>
        /// <param name="smtpSettings">Die Smtpeinstellungen die in die PostParameter gefüllt werden sollen</param>
        /// <param name="postParameters">Die Liste in die die SmtpEinstellungen übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FillSmtpSettings(SmtpSettings smtpSettings, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt Folder Einstellungen in PostParameter
        /// </summary>
        /// <param name="folderData">Die FolderEinstellungen die in die PostParameter gefüllt werden sollen</param>
        /// <param name="postParameters">Die Liste in die die FolderEinstellungen übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FillFolderData(FolderData folderData, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt Tray Einstellungen in PostParameter
        /// </summary>
        /// <param name="tray">Die TrayEinstellungen die in die PostParameter gefüllt werden sollen</param>
        /// <param name="postParameters">Die Liste in die die TrayEinstellungen übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FILLTrayConfiguration(TrayConfiguration tray, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt den ProxyPasswort in PostParameter
        /// </summary>
        /// <param name="password">Das Proxy Passwort</param>
        /// <param name="postParameters">Die Liste in die die Passwörter übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FILLProxyPassword(string password, ref List<PostParameter> postParameters);

        /// <summary>
        /// Füllt das gegebene Passwort in PostParameter
        /// </summary>
        /// <param name="password">Das der "type" zugehörige Passwort</param>
        /// <param name="type">Der Typ des zubehörigen Passworts</param>
        /// <param name="postParameters">Die Liste in die die Passwörter übertragen werden sollen</param>
        /// <returns>gibt false bei keinen Fehlern true bei Fehler zurück</returns>
        bool FILLPassword(string password, string type,ref List<PostParameter> postParameters);
    }
}
