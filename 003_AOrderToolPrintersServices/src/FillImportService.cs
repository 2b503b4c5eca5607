/*
 * Copies imported printer settings into the list of form fields that will be posted to the
 * printer's web pages. Each Fill method first runs CheckCleanCorrect, which folds fields whose
 * names end in "Ui" into their plain partner and returns a new list without them. Through the ref
 * parameter, that cleaned list then replaces the caller's list. The method walks the list and
 * overwrites a field's Value only where the matching imported setting exists and IsSelected. Every
 * Fill method returns false without touching the list when its source is null, and true otherwise,
 * whether or not any field matched; the two password methods skip the cleaning step and edit the
 * list in place.
 */
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.Helpers;
using A_OrderTool.Shared.Models;
using Serilog;
using System.Text;

namespace A_OrderTool.Printers.Services
{
    /// <summary>
    /// Service for filling printer settings from import data.
    /// </summary>
    public class FillImportService : IFillImportService
    {
        /// <summary>
        /// Imports and configures network settings for a new printer.
        /// </summary>
        /// <param name="networkSettings">The network configuration to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the network settings were successfully applied, false otherwise.</returns>
        public bool FillNetworkSettings(NetworkSettings networkSettings, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill network settings for new printer");

            // A null source leaves postParameters exactly as passed, Ui fields included, so false
            // tells the caller that nothing was cleaned or filled.
            if (networkSettings == null)
            {
                Log.Warning("No network settings available");
                return false;
            }

            Log.Information("Check network settings for new printer");
            // From here on the caller's variable refers to the cleaned list. Fields whose names
            // are not in the switch below pass through unchanged.
            postParameters = CheckCleanCorrect(postParameters);
            // dnsServers occurs several times in the form, so this counter pairs occurrences with
            // imported servers by position: the first gets DnsServer1, the second DnsServer2 and
            // the third DnsServer3.
            int dnsCounter = 1;
            foreach (var post in postParameters)
            {
                // Field names must match the form's names exactly, case included; a field with any
                // other name is left as it is.
                switch (post.Name)
                {
                    case "hostName":
                        // Each case writes the imported Value only when the setting is present and
                        // IsSelected, so an unselected or missing setting never clears or changes
                        // the field's current value.
                        if (networkSettings.Hostname != null && networkSettings.Hostname.IsSelected)
                        {
                            post.Value = networkSettings.Hostname.Value;
                        }
                        break;
                    case "dhcpAvailable":
                        if (networkSettings.Dhcp != null && networkSettings.Dhcp.IsSelected)
                        {
                            post.Value = networkSettings.Dhcp.Value;
                        }
                        break;
                    case "dhcpDomainNameSelect":
                        if (networkSettings.DomainNameDhcp != null && networkSettings.DomainNameDhcp.IsSelected)
                        {
                            post.Value = networkSettings.DomainNameDhcp.Value;
                        }
                        break;
                    case "nvDomainName":
                        if (networkSettings.DomainName != null && networkSettings.DomainName.IsSelected)
                        {
                            post.Value = networkSettings.DomainName.Value;
                        }
                        break;
                    case "nvIpAddress":
                        if (networkSettings.Ipv4Address != null && networkSettings.Ipv4Address.IsSelected)
                        {
                            post.Value = networkSettings.Ipv4Address.Value;
                        }
                        break;
                    case "nvSubnetMask":
                        if (networkSettings.SubnetMask != null && networkSettings.SubnetMask.IsSelected)
                        {
                            post.Value = networkSettings.SubnetMask.Value;
                        }
                        break;
                    case "nvDefaultGateway":
                        if (networkSettings.DefaultGateway != null && networkSettings.DefaultGateway.IsSelected)
                        {
                            post.Value = networkSettings.DefaultGateway.Value;
                        }
                        break;
                    case "dhcpDnsServerSelect":
                        if (networkSettings.DnsServerDhcp != null && networkSettings.DnsServerDhcp.IsSelected)
                        {
                            post.Value = networkSettings.DnsServerDhcp.Value;
                        }
                        break;
                    case "dnsServers":
                        switch (dnsCounter)
                        {
                            case 1:
                                if (networkSettings.DnsServer1 != null && networkSettings.DnsServer1.IsSelected)
                                {
                                    post.Value = networkSettings.DnsServer1.Value;
                                }
                                // The counter advances even when DnsServer1 is not selected, so
                                // the second dnsServers field still lines up with DnsServer2 and
                                // not with the first server's slot.
                                dnsCounter++;
                                break;
                            case 2:
                                if (networkSettings.DnsServer2 != null && networkSettings.DnsServer2.IsSelected)
                                {
                                    post.Value = networkSettings.DnsServer2.Value;
                                }
                                dnsCounter++;
                                break;
                            case 3:
                                if (networkSettings.DnsServer3 != null && networkSettings.DnsServer3.IsSelected)
                                {
                                    post.Value = networkSettings.DnsServer3.Value;
                                }
                                dnsCounter++;
                                break;
                            // A fourth or later dnsServers field keeps its existing value.
                            default: break;
                        }
                        break;
                }
            }
            // True means only that the source was present; it is returned even when no field name
            // in the list matched.
            return true;
        }

        /// <summary>
        /// Imports and configures proxy settings for a new printer.
        /// </summary>
        /// <param name="proxySettings">The proxy settings to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the proxy settings were successfully applied, false otherwise.</returns>
        public bool FillProxySettings(ProxySettings proxySettings, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill proxy settings for new printer");

            // A missing proxy source is logged at information level; the list is left untouched
            // and false is returned.
            if (proxySettings == null)
            {
                Log.Information("No proxy settings available");
                return false;
            }

            Log.Information("Check proxy settings for new printer");

            // Only the four names below are filled here. The proxy password is written by
            // FILLProxyPassword, which works on whatever list the caller holds after this call.
            postParameters = CheckCleanCorrect(postParameters);
            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    case "enableProxy":
                        if (proxySettings.UseProxyServer != null && proxySettings.UseProxyServer.IsSelected)
                        {
                            post.Value = proxySettings.UseProxyServer.Value;
                        }
                        break;
                    case "address":
                        if (proxySettings.ProxyAddress != null && proxySettings.ProxyAddress.IsSelected)
                        {
                            post.Value = proxySettings.ProxyAddress.Value;
                        }
                        break;
                    case "portNo":
                        if (proxySettings.PortNumber != null && proxySettings.PortNumber.IsSelected)
                        {
                            post.Value = proxySettings.PortNumber.Value;
                        }
                        break;
                    case "userName":
                        if (proxySettings.Username != null && proxySettings.Username.IsSelected)
                        {
                            post.Value = proxySettings.Username.Value;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Imports and configures SMTP settings for a new printer.
        /// </summary>
        /// <param name="smtpSettings">The SMTP settings to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the SMTP settings were successfully applied, false otherwise.</returns>
        public bool FillSmtpSettings(SmtpSettings smtpSettings, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill SMTP settings for new printer");
            // As in the other Fill methods, a null source returns false before any cleaning takes
            // place.
            if (smtpSettings == null)
            {
                Log.Warning("No smtp settings available");
                return false;
            }

            Log.Information("Check SMTP settings for new printer");

            postParameters = CheckCleanCorrect(postParameters);
            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    case "adminMailAddress":
                        if (smtpSettings.AdministratorEmailAddress != null && smtpSettings.AdministratorEmailAddress.IsSelected)
                        {
                            post.Value = smtpSettings.AdministratorEmailAddress.Value;
                        }
                        break;
                    case "senderAutoAssign":
                        if (smtpSettings.AutoSpecifySenderName != null && smtpSettings.AutoSpecifySenderName.IsSelected)
                        {
                            post.Value = smtpSettings.AutoSpecifySenderName.Value;
                        }
                        break;
                    case "smtpServerName":
                        if (smtpSettings.SmtpServerName != null && smtpSettings.SmtpServerName.IsSelected)
                        {
                            post.Value = smtpSettings.SmtpServerName.Value;
                        }
                        break;
                    case "smtpSendPort":
                        if (smtpSettings.SmtpPortNumber != null && smtpSettings.SmtpPortNumber.IsSelected)
                        {
                            post.Value = smtpSettings.SmtpPortNumber.Value;
                        }
                        break;
                    case "smtpOverSSL":
                        if (smtpSettings.UseSsl != null && smtpSettings.UseSsl.IsSelected)
                        {                            
                            // The SSL flag goes through ConvertOverSSL because the form may hold
                            // it as a number while the import holds true/false, or the reverse;
                            // the field's current value decides which form is written.
                            post.Value = ConvertOverSSL(smtpSettings.UseSsl, post);
                        }
                        break;
                    case "smtpAuth":
                        if (smtpSettings.SmtpVerification != null && smtpSettings.SmtpVerification.IsSelected)
                        {
                            post.Value = smtpSettings.SmtpVerification.Value;
                        }
                        break;
                    case "smtpAuthMailAddress":
                        // The authentication address, user name and encryption type are copied the
                        // same way as the other fields, with no check that smtpAuth was also
                        // selected.
                        if (smtpSettings.EmailAddressSmtpVerification != null && smtpSettings.EmailAddressSmtpVerification.IsSelected)
                        {
                            post.Value = smtpSettings.EmailAddressSmtpVerification.Value;
                        }
                        break;
                    case "smtpUserName":
                        if (smtpSettings.SmtpAuthenticationUsername != null && smtpSettings.SmtpAuthenticationUsername.IsSelected)
                        {
                            post.Value = smtpSettings.SmtpAuthenticationUsername.Value;
                        }
                        break;
                    case "smtpAuthType":
                        if (smtpSettings.SmtpAuthenticationEncryption != null && smtpSettings.SmtpAuthenticationEncryption.IsSelected)
                        {
                            post.Value = smtpSettings.SmtpAuthenticationEncryption.Value;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Imports and configures folder (SMB/FTP) access credentials for a new printer.
        /// </summary>
        /// <param name="folderData">The folder authentication data to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the folder authentication data was successfully applied, false otherwise.</returns>
        public bool FillFolderData(FolderData folderData, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill folder data for new printer");

            if (folderData == null)
            {
                Log.Information("No folder data available");
                return false;
            }

            Log.Information("Check folder data for new printer");

            // Only the SMB and FTP user names are filled from the import; all other folder form
            // fields pass through unchanged.
            postParameters = CheckCleanCorrect(postParameters);
            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    case "smbUserName":
                        if (folderData.SmbUsername != null && folderData.SmbUsername.IsSelected)
                        {
                            post.Value = folderData.SmbUsername.Value;
                        }
                        break;
                    case "ftpUserName":
                        if (folderData.FtpUsername != null && folderData.FtpUsername.IsSelected)
                        {
                            post.Value = folderData.FtpUsername.Value;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Imports and configures tray configuration for a new printer.
        /// </summary>
        /// <param name="tray">The tray configuration to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the tray configuration was successfully applied, false otherwise.</returns>
        public bool FILLTrayConfiguration(TrayConfiguration tray, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill tray configuration for new printer");

            if (tray == null)
            {
                Log.Information("No tray configuration available");
                return false;
            }

            Log.Information("Check tray configuration for new printer");
            postParameters = CheckCleanCorrect(postParameters);
            // Tray fields are scoped by the last aiTrayId field seen, so list order matters: each
            // auto-selection or duplex field is filled from the tray whose id appeared most
            // recently before it, and fields before the first aiTrayId are never filled.
            Tray? currentTray = null;

            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    case "aiTrayId":
                        // When FindTray returns null for an unknown id, the following tray fields
                        // keep their posted values until the next aiTrayId changes the current
                        // tray.
                        currentTray = FindTray(tray, post.Value);
                        break;
                    // The local_ prefixed field and the plain abIsAutoTraySelection field are both
                    // set from the same imported setting.
                    case "local_abIsAutoTraySelection":
                        if (currentTray != null && currentTray.AutomaticallySelectPaperTray != null && currentTray.AutomaticallySelectPaperTray.IsSelected)
                        {
                            post.Value = currentTray.AutomaticallySelectPaperTray.Value;
                        }
                        break;
                    case "abIsAutoTraySelection":
                        if (currentTray != null && currentTray.AutomaticallySelectPaperTray != null && currentTray.AutomaticallySelectPaperTray.IsSelected)
                        {
                            post.Value = currentTray.AutomaticallySelectPaperTray.Value;
                        }
                        break;
                    case "local_aszDuplexPrintType":
                        if (currentTray != null && currentTray.ApplyDuplex != null && currentTray.ApplyDuplex.IsSelected)
                        {
                            post.Value = currentTray.ApplyDuplex.Value;
                        }
                        break;
                    case "aszDuplexPrintType":
                        if (currentTray != null && currentTray.ApplyDuplex != null && currentTray.ApplyDuplex.IsSelected)
                        {
                            post.Value = currentTray.ApplyDuplex.Value;
                        }
                        break;
                }
            }
            // Returns true even when no aiTrayId in the list matched a configured tray.
            return true;

        }

        /// <summary>
        /// Imports and configures the proxy password for a new printer.
        /// </summary>
        /// <param name="password">The Base64-encoded proxy password to apply to the printer.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the proxy password was successfully applied, false otherwise.</returns>
        public bool FILLProxyPassword(string password, ref List<PostParameter> postParameters)
        {
            Log.Information("Fill proxy password for new printer");

            // Only null is rejected.
            if (password == null)
            {
                Log.Information("No proxy password available");
                return false;
            }

            // This method neither cleans the list nor replaces it through ref; it sets Value on
            // the matching entries in place, so any Ui fields remain in the list.
            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    case "passwd1":
                        // Both password fields get the decoded UTF-8 text.
                        // Convert.FromBase64String throws FormatException for input that is not
                        // valid Base64, so a malformed import throws here and does not return
                        // false.
                        post.Value = Encoding.UTF8.GetString(Convert.FromBase64String(password));
                        break;
                    case "passwd2":
                        post.Value = Encoding.UTF8.GetString(Convert.FromBase64String(password));
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Imports and configures a password of the given kind for a new printer.
        /// </summary>
        /// <param name="password">The password to apply to the printer.</param>
        /// <param name="type">The kind of password.</param>
        /// <param name="postParameters">A reference to the list of POST parameters used to update printer settings.</param>
        /// <returns>True if the password was successfully applied, false otherwise.</returns>
        public bool FILLPassword(string? password, string type, ref List<PostParameter> postParameters)
        {
            Log.Information($"Fill {type} password for new printer");

            // The password is written as given, without the Base64 decoding that FILLProxyPassword
            // applies, and only null is refused.
            if (password == null)
            {
                Log.Information($"No {type} password available");
                return false;
            }
            

            foreach (var post in postParameters)
            {
                switch (post.Name)
                {
                    // passwdKind receives the type argument verbatim, alongside the same password
                    // in passwd1 and passwd2.
                    case "passwdKind":
                        post.Value = type;
                        break;
                    case "passwd1":
                        post.Value = password;
                        break;
                    case "passwd2":
                        post.Value = password;
                        break;
                }
            }
            // Returns true whether or not the list contained any of the three fields.
            return true;
        }

        #region Helpers

        /// <summary>
        /// Cleans and corrects POST parameter pairs with UI suffix.
        /// </summary>
        /// <param name="postParameters">List of parameters to clean</param>
        /// <returns>Cleaned list of parameters</returns>
        private List<PostParameter> CheckCleanCorrect(List<PostParameter> postParameters)
        {
            // Splits the input into fields whose names end in "Ui" and all others. Only the others
            // are returned, in their original order, and they are the same objects as in the
            // input, so value changes made here show through both lists.
            var cleaned = new List<PostParameter>();
            var uiParams = new List<PostParameter>();

            foreach (var post in postParameters)
            {
                if (!string.IsNullOrEmpty(post.Name) && post.Name.EndsWith("Ui"))
                {
                    uiParams.Add(post);
                }
                else
                {
                    cleaned.Add(post);
                }

                // The pairing pass runs after every input field, not once at the end. A Ui field
                // that comes before its partner is therefore matched as soon as the partner has
                // been added, and earlier Ui fields are checked again on each later step.
                if (uiParams.Any())
                {
                    foreach (var parm in uiParams)
                    {
                        // A Ui field is paired only with the first cleaned field whose Number is
                        // one higher and whose name is the Ui name without the suffix. Example:
                        // {Number 7, "hostNameUi", "a"} followed by {Number 8, "hostName", "b"}
                        // leaves hostName with "a". If the field with Number 8 had a different
                        // name, nothing would change.
                        var corresponding = cleaned.FirstOrDefault(x => x.Number == parm.Number + 1);
                        // When the two values already agree nothing is written; whenever they
                        // differ, the Ui value wins.
                        if (corresponding != null && parm.Name == $"{corresponding.Name}Ui" && parm.Value != corresponding.Value)
                        {
                            corresponding.Value = parm.Value;
                        }
                    }
                }
            }

            return cleaned;
        }

        /// <summary>
        /// Locates a tray by its ID in the tray configuration.
        /// </summary>
        /// <param name="trayConfiguration">Configuration containing trays</param>
        /// <param name="trayId">ID of tray to find</param>
        /// <returns>Matching tray or null if not found</returns>
        private Tray? FindTray(TrayConfiguration trayConfiguration, string? trayId)
        {
            // A field without a value cannot match any tray.
            if (trayId == null)
            {
                return null;
            }

            // Trays are compared by the string form of TrayId and checked in a fixed order: hand
            // feed, Tray1 to Tray4, then TrayLarge. The first match wins, and absent trays are
            // skipped.
            if (trayConfiguration.TrayHandFeed != null)
            {
                if (trayConfiguration.TrayHandFeed.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.TrayHandFeed;
                }
            }
            if (trayConfiguration.Tray1 != null)
            {
                if (trayConfiguration.Tray1.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.Tray1;
                }
            }
            if (trayConfiguration.Tray2 != null)
            {
                if (trayConfiguration.Tray2.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.Tray2;
                }
            }
            if (trayConfiguration.Tray3 != null)
            {
                if (trayConfiguration.Tray3.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.Tray3;
                }
            }
            if (trayConfiguration.Tray4 != null)
            {
                if (trayConfiguration.Tray4.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.Tray4;
                }
            }
            if (trayConfiguration.TrayLarge != null)
            {
                if (trayConfiguration.TrayLarge.TrayId.ToString() == trayId)
                {
                    return trayConfiguration.TrayLarge;
                }
            }

            return null;
        }

        /// <summary>
        /// Convert SSL settings based on parameter type.
        /// </summary>
        /// <param name="useSsl">The SSL settings from the HTML parser.</param>
        /// <param name="parameter">The post parameter to convert for.</param>
        /// <returns>The value in the parameter's representation: numeric if the parameter holds a number, true/false otherwise.</returns>
        private static string ConvertOverSSL(UseSsl useSsl, PostParameter parameter)
        {
            // The form field's current value decides its representation. Anything that
            // int.TryParse accepts is treated as numeric, and everything else, null included, as
            // boolean.
            var parameterType = ValueTypeIndicator.IsBoolean;
            if (int.TryParse(parameter.Value, out _))
            {
                parameterType = ValueTypeIndicator.IsInteger;
            }

            // Conversion happens only when that representation differs from useSsl.Type, using the
            // fixed pairs "2"/"true" and "1"/"false". Example: a field currently holding "1" is
            // numeric, so an imported IsBoolean value "true" becomes "2".
            if (parameterType != useSsl.Type)
            {
                // convert value
                if (parameterType == ValueTypeIndicator.IsBoolean)
                {
                    // numeric to bool
                    if (useSsl.Value == "2")
                    {
                        return "true";
                    }
                    if (useSsl.Value == "1")
                    {
                        return "false";
                    }
                }
                else
                {
                    // bool to numeric
                    if (useSsl.Value == "true")
                    {
                        return "2";
                    }
                    if (useSsl.Value == "false")
                    {
                        return "1";
                    }
                }
            }

            // Values whose type already matches, and values outside the two pairs, are returned
            // unchanged.
            return useSsl.Value;
        }
        #endregion
    }
}
