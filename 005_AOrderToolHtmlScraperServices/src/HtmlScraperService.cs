/*
 * Turns HTML pages from a device's web configuration interface into typed settings models, or into
 * a flat list of numbered name/value post parameters, using HtmlAgilityPack. Each scrape method
 * parses its own document, calls the private CheckLogout overload first, selects form controls by
 * XPath, and switches on each control's name attribute to fill one model property. After the loop,
 * a sanity check throws when the fields expected on that page are all absent. The class holds no
 * fields, so calls do not affect one another and can run in any order.
 */
using A_OrderTool.HtmlScraper.Services.Interfaces;
using A_OrderTool.Shared.Helpers;
using A_OrderTool.Shared.Models;
using HtmlAgilityPack;
using Serilog;

namespace A_OrderTool.HtmlScraper.Services
{
    /// <summary>
    /// Every public scrape method expects a full page string and throws a plain Exception, never
    /// returning null, when the page is an auto-logout page or lacks its key fields.
    /// </summary>
    public class HtmlScraperService : IHtmlScraperService
    {
        /// <summary>
        /// Reads hostname, DHCP choices, domain name, IPv4 address, subnet mask, default gateway
        /// and up to three DNS servers from the td/input fields of the network page. Radio-style
        /// groups are read only from the checked input, so the chosen option supplies the value.
        /// Each matched input is read through its value attribute.
        /// </summary>
        public NetworkSettings ScrapeNetworkSettings(string htmlPage)
        {
            Log.Information("Get network settings from page");
            var networkSettings = new NetworkSettings();

            // Counts dnsServers inputs in document order across the whole loop; the count decides
            // which DnsServer property each one fills.
            int dnsServerCount = 0;

            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlPage);

            // Runs before any parsing so that an auto-logout page surfaces as an "MSG_AUTOLOGOUT"
            // exception rather than as an empty settings object.
            CheckLogout(htmlDoc);

            // SelectNodes returns null, not an empty collection, when nothing matches, which is
            // why the null check follows.
            var elements = htmlDoc.DocumentNode.SelectNodes("//td/input");

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    // Inputs without a name attribute cannot be mapped to a property and are
                    // passed over.
                    if (element.Attributes["name"] != null)
                    {
                        var name = element.Attributes["name"].Value;
                        switch (name)
                        {
                            case "hostName":
                                Hostname hostname = new Hostname
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.Hostname = hostname;
                                break;

                            case "dhcpAvailable":
                                // continue here leaves the switch and moves the foreach to the
                                // next input, so unchecked options of the group never overwrite
                                // the checked one.
                                if (!element.Attributes.Contains("checked"))
                                    continue;

                                Dhcp dhcp = new Dhcp
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.Dhcp = dhcp;
                                break;

                            case "dhcpDomainNameSelect":
                                // Same pattern as dhcpAvailable: only the checked option of the
                                // domain name source group is kept.
                                if (!element.Attributes.Contains("checked"))
                                    continue;
                                DomainNameDhcp domainNameDhcp = new DomainNameDhcp
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.DomainNameDhcp = domainNameDhcp;
                                break;

                            case "nvDomainName":
                                DomainName domainName = new DomainName
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.DomainName = domainName;
                                break;

                            case "nvIpAddress":
                                Ipv4Address ipv4Address = new Ipv4Address
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.Ipv4Address = ipv4Address;
                                break;

                            case "nvSubnetMask":
                                SubnetMask subnetMask = new SubnetMask
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.SubnetMask = subnetMask;
                                break;

                            case "nvDefaultGateway":
                                DefaultGateway defaultGateway = new DefaultGateway
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.DefaultGateway = defaultGateway;
                                break;

                            case "dhcpDnsServerSelect":
                                // Only the checked option of the DNS server source group is kept.
                                if (!element.Attributes.Contains("checked"))
                                    continue;
                                DnsServerDhcp dnsServerDhcp = new DnsServerDhcp
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                networkSettings.DnsServerDhcp = dnsServerDhcp;
                                break;

                            case "dnsServers":
                                // Example with four dnsServers inputs: the first gives count 1 and
                                // is skipped, the second fills DnsServer1, the third DnsServer2,
                                // the fourth DnsServer3; a fifth or later one matches no case and
                                // is ignored.
                                dnsServerCount++;
                                switch (dnsServerCount)
                                {
                                    // The first dnsServers input is dropped; ScrapeAll skips it in
                                    // the same way.
                                    case 1: continue;
                                    case 2:
                                        DnsServer dnsServer = new DnsServer
                                        {
                                            Value = element.Attributes["value"].Value
                                        };
                                        networkSettings.DnsServer1 = dnsServer;
                                        break;

                                    case 3:
                                        DnsServer dnsServer2 = new DnsServer
                                        {
                                            Value = element.Attributes["value"].Value
                                        };
                                        networkSettings.DnsServer2 = dnsServer2;
                                        break;

                                    case 4:
                                        DnsServer dnsServer3 = new DnsServer
                                        {
                                            Value = element.Attributes["value"].Value
                                        };
                                        networkSettings.DnsServer3 = dnsServer3;
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
            Log.Information("Network settings read from the page");

            // The page is rejected only when both Hostname and DnsServer1 are missing; a page
            // carrying either one passes even if every other property stays null.
            if (networkSettings.Hostname is null && networkSettings.DnsServer1 is null)
                throw new Exception("No correct network settings page received");

            return networkSettings;
        }

        /// <summary>
        /// Reads proxy enablement, address, port and username from the td/input fields of the proxy
        /// page, with the same name-switch loop as ScrapeNetworkSettings.
        /// </summary>
        public ProxySettings ScrapeProxySettings(string htmlPage)
        {
            Log.Information("Get proxy settings from page");
            var proxySettings = new ProxySettings();
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlPage);

            CheckLogout(htmlDoc);

            var elements = htmlDoc.DocumentNode.SelectNodes("//td/input");

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    if (element.Attributes["name"] != null)
                    {
                        var name = element.Attributes["name"].Value;
                        switch (name)
                        {
                            case "enableProxy":
                                // enableProxy is read only from its checked input; unchecked
                                // options are skipped through continue.
                                if (!element.Attributes.Contains("checked"))
                                    continue;

                                UseProxyServer useProxyServer = new UseProxyServer
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                proxySettings.UseProxyServer = useProxyServer;
                                break;

                            case "address":
                                ProxyAddress proxyAddress = new ProxyAddress
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                proxySettings.ProxyAddress = proxyAddress;
                                break;

                            case "portNo":
                                PortNumber portNumber = new PortNumber
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                proxySettings.PortNumber = portNumber;
                                break;

                            case "userName":
                                Username username = new Username
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                proxySettings.Username = username;
                                break;
                        }
                    }
                }
            }

            Log.Information("Proxy settings read from the page");

            // Rejected only when neither the checked enableProxy input nor the userName input was
            // found.
            if (proxySettings.UseProxyServer is null && proxySettings.Username is null)
                throw new Exception("No correct proxy settings page received");

            return proxySettings;
        }

        /// <summary>
        /// Reads administrator address, sender option, SMTP server, port, SSL, authentication
        /// choice, authentication address, username and authentication type from the SMTP page.
        /// </summary>
        public SmtpSettings ScrapeSmtpSettings(string htmlPage)
        {
            Log.Information("Get smtp settings from page");
            var smtpSettings = new SmtpSettings();
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlPage);

            CheckLogout(htmlDoc);

            // The union keeps document order and adds select elements, because smtpAuthType is a
            // drop-down whose value comes from its selected option rather than from a value
            // attribute.
            var elements = htmlDoc.DocumentNode.SelectNodes("//td/input | //td/select");

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    if (element.Attributes["name"] != null)
                    {
                        var name = element.Attributes["name"].Value;

                        switch (name)
                        {
                            case "adminMailAddress":
                                AdministratorEmailAddress administratorEmailAddress = new AdministratorEmailAddress
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.AdministratorEmailAddress = administratorEmailAddress;
                                break;

                            case "senderAutoAssign":
                                // senderAutoAssign, smtpOverSSL and smtpAuth are radio-style
                                // groups; only their checked inputs are read.
                                if (!element.Attributes.Contains("checked"))
                                    continue;
                                AutoSpecifySenderName autoSpecifySenderName = new AutoSpecifySenderName
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.AutoSpecifySenderName = autoSpecifySenderName;
                                break;

                            case "smtpServerName":
                                SmtpServerName smtpServerName = new SmtpServerName
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.SmtpServerName = smtpServerName;
                                break;

                            case "smtpSendPort":
                                SmtpPortNumber smtpPortNumber = new SmtpPortNumber
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.SmtpPortNumber = smtpPortNumber;
                                break;

                            case "smtpOverSSL":
                                if (!element.Attributes.Contains("checked"))
                                    continue;
                                UseSsl useSsl = new()
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                // bool.TryParse does not throw, so the catch never runs. Type is
                                // set to IsBoolean only for "true" or "false", ignoring case;
                                // otherwise it keeps its default.
                                try
                                {
                                    if (bool.TryParse(element.Attributes["value"].Value, out _))
                                        useSsl.Type = ValueTypeIndicator.IsBoolean;
                                }
                                catch (Exception)
                                {
                                    useSsl.Type = ValueTypeIndicator.String;
                                }
                                smtpSettings.UseSsl = useSsl;
                                break;

                            case "smtpAuth":
                                if (!element.Attributes.Contains("checked"))
                                    continue;
                                SmtpVerification smtpVerification = new()
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.SmtpVerification = smtpVerification;
                                break;

                            case "smtpAuthMailAddress":
                                EmailAddressSmtpVerification emailAddressSmtpVerification = new()
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.EmailAddressSmtpVerification = emailAddressSmtpVerification;
                                break;

                            case "smtpUserName":
                                SmtpAuthenticationUsername smtpAuthenticationUsername = new()
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smtpSettings.SmtpAuthenticationUsername = smtpAuthenticationUsername;
                                break;

                            case "smtpAuthType":
                                // If no option carries the selected attribute,
                                // SmtpAuthenticationEncryption stays null; a selected option
                                // without a value attribute yields an empty string through the
                                // GetAttributeValue default.
                                var node = element.SelectSingleNode(".//option[@selected]");
                                if (node != null)
                                {
                                    string encryption = node.GetAttributeValue("value", "");
                                    SmtpAuthenticationEncryption smtpAuthenticationEncryption = new()
                                    {
                                        Value = encryption
                                    };
                                    smtpSettings.SmtpAuthenticationEncryption = smtpAuthenticationEncryption;
                                }
                                break;
                        }
                    }
                }
            }

            Log.Information("Smtp settings read from the page");

            // Rejected only when both the administrator address and the authentication type are
            // missing.
            if (smtpSettings.AdministratorEmailAddress is null && smtpSettings.SmtpAuthenticationEncryption is null)
                throw new Exception("No correct smtp settings page received");

            return smtpSettings;
        }

        /// <summary>
        /// Reads only the SMB and FTP usernames from the folder page's td/input fields; every other
        /// input is ignored.
        /// </summary>
        public FolderData ScrapeFolderData(string htmlPage)
        {
            Log.Information("Get folder data from page");
            var smbFtpSettings = new FolderData();
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlPage);

            CheckLogout(htmlDoc);

            var elements = htmlDoc.DocumentNode.SelectNodes("//td/input");

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    if (element.Attributes["name"] != null)
                    {
                        var name = element.Attributes["name"].Value;

                        switch (name)
                        {
                            case "smbUserName":
                                SmbUsername smbUsername = new SmbUsername
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smbFtpSettings.SmbUsername = smbUsername;
                                break;

                            case "ftpUserName":
                                FtpUsername ftpUsername = new FtpUsername
                                {
                                    Value = element.Attributes["value"].Value
                                };
                                smbFtpSettings.FtpUsername = ftpUsername;
                                break;
                        }
                    }
                }
            }
            Log.Information("Folder data read from the page");

            // Accepted if at least one of the two usernames was found.
            if (smbFtpSettings.SmbUsername is null && smbFtpSettings.FtpUsername is null)
                throw new Exception("No correct folder data page received");

            return smbFtpSettings;
        }

        /// <summary>
        /// Builds one entry per tray position, Tray1 to Tray4, a large-capacity tray and a
        /// hand-feed tray, from the drop-downs of the tray page. The loop carries the current tray
        /// id and tray key from one element to the next, so the result depends on the page's
        /// document order.
        /// </summary>
        public TrayConfiguration ScrapeTrayConfiguration(string htmlPage)
        {
            Log.Information("Get tray configuration from page");
            // All six trays are created up front so the loop can assign their properties without
            // null checks; TrayExists then marks which trays actually appeared on the page.
            var trayConfiguration = new TrayConfiguration
            {
                Tray1 = new(),
                Tray2 = new(),
                Tray3 = new(),
                Tray4 = new(),
                TrayLarge = new(),
                TrayHandFeed = new()
            };
            HtmlDocument htmlDoc = new();
            htmlDoc.LoadHtml(htmlPage);

            CheckLogout(htmlDoc);

            // Matches td/select elements plus aiTrayId inputs anywhere. The expected order is an
            // aiTrayId input, then that tray's paper type select, then its auto-selection and
            // duplex selects, because each select is filed under the most recent id and key.
            var elements = htmlDoc.DocumentNode.SelectNodes("//td/select | //input[@name='aiTrayId']");

            if (elements != null)
            {
                // trayId and tray persist across iterations and are only replaced by the next
                // aiTrayId input or paper type select.
                int trayId = 0;
                string tray = string.Empty;
                foreach (HtmlNode element in elements)
                {
                    if (element.Attributes["name"] != null)
                    {
                        var name = element.Attributes["name"].Value;

                        switch (name)
                        {
                            case "aiTrayId":
                                // int.Parse throws a FormatException if the value is not an
                                // integer, which aborts the whole scrape.
                                trayId = int.Parse(element.Attributes["value"].Value);
                                break;

                            case "local_aszPaperType":
                                // Derives the tray key from the paper type select's id, which must
                                // be present. Example: "TRY_2_KIND" becomes "2" and "TRY_MAN_KIND"
                                // becomes "MAN". Any key containing "LCT" maps to TrayLarge.
                                tray = element.Attributes["id"].Value.Replace("_KIND", "").Replace("TRY_", "");

                                switch (tray)
                                {
                                    case "1":
                                        trayConfiguration.Tray1.TrayId = trayId;
                                        trayConfiguration.Tray1.TrayExists = true;
                                        break;
                                    case "2":
                                        trayConfiguration.Tray2.TrayId = trayId;
                                        trayConfiguration.Tray2.TrayExists = true;
                                        break;
                                    case "3":
                                        trayConfiguration.Tray3.TrayId = trayId;
                                        trayConfiguration.Tray3.TrayExists = true;
                                        break;
                                    case "4":
                                        trayConfiguration.Tray4.TrayId = trayId;
                                        trayConfiguration.Tray4.TrayExists = true;
                                        break;
                                    case "MAN":
                                        trayConfiguration.TrayHandFeed.TrayId = trayId;
                                        trayConfiguration.TrayHandFeed.TrayExists = true;
                                        break;
                                    default:
                                        // A key that is not 1 to 4, not MAN and contains no "LCT"
                                        // is skipped. It also remains in tray, so that tray's
                                        // later auto-selection and duplex selects fall to the same
                                        // default and are skipped too.
                                        if (!tray.Contains("LCT"))
                                            continue;
                                        trayConfiguration.TrayLarge.TrayId = trayId;
                                        trayConfiguration.TrayLarge.TrayExists = true;
                                        break;
                                }
                                break;

                            case "local_abIsAutoTraySelection":
                                // Filed under the tray named by the last paper type select. Before
                                // any such select, tray is empty, reaches the default branch, and
                                // the value is dropped.
                                var selectedAuto = element.SelectSingleNode(".//option[@selected]");
                                if (selectedAuto != null)
                                {
                                    string selectedValueAuto = selectedAuto.GetAttributeValue("value", "");
                                    AutomaticallySelectPaperTray automaticallySelectPaperTray = new();
                                    // Only the first 23 characters of nothing are assumed: the key
                                    // switch mirrors the paper type switch exactly, so a tray gets
                                    // its auto-selection value only if its key was mapped there.
                                    switch (tray)
                                    {
                                        case "1":
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.Tray1.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                        case "2":
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.Tray2.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                        case "3":
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.Tray3.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                        case "4":
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.Tray4.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                        case "MAN":
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.TrayHandFeed.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                        default:
                                            if (!tray.Contains("LCT"))
                                                continue;
                                            automaticallySelectPaperTray.Value = selectedValueAuto;
                                            trayConfiguration.TrayLarge.AutomaticallySelectPaperTray = automaticallySelectPaperTray;
                                            break;
                                    }
                                }
                                break;

                            case "local_aszDuplexPrintType":
                                // Same routing as the auto-selection case. If no option is marked
                                // selected, ApplyDuplex for that tray stays unset.
                                var selectedDuplex = element.SelectSingleNode(".//option[@selected]");
                                if (selectedDuplex != null)
                                {
                                    string selectedValueDuplex = selectedDuplex.GetAttributeValue("value", "");
                                    ApplyDuplex applyDuplex = new();
                                    switch (tray)
                                    {
                                        case "1":
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.Tray1.ApplyDuplex = applyDuplex;
                                            break;
                                        case "2":
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.Tray2.ApplyDuplex = applyDuplex;
                                            break;
                                        case "3":
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.Tray3.ApplyDuplex = applyDuplex;
                                            break;
                                        case "4":
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.Tray4.ApplyDuplex = applyDuplex;
                                            break;
                                        case "MAN":
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.TrayHandFeed.ApplyDuplex = applyDuplex;
                                            break;
                                        default:
                                            if (!tray.Contains("LCT"))
                                                continue;
                                            applyDuplex.Value = selectedValueDuplex;
                                            trayConfiguration.TrayLarge.ApplyDuplex = applyDuplex;
                                            break;
                                    }
                                }
                                break;

                            // Selects with any other name are ignored.
                            default:
                                continue;
                        }
                    }
                }
            }
            Log.Information("Tray configuration read from the page");

            if (trayConfiguration.Tray1 is null)
                throw new Exception("No correct tray configuration page received");

            return trayConfiguration;
        }

        /// <summary>
        /// Collects every input, textarea and select in the page, in document order, as
        /// PostParameter entries numbered from 1. The number rises only when an entry is added, so
        /// skipped fields leave no gaps. Example: a checked radio, an unchecked checkbox and a text
        /// input give numbers 1 and 2.
        /// </summary>
        public List<PostParameter> ScrapeAll(string htmlPage, bool pswd = false)
        {
            // The log text is kept as written, since changing it changes the logged output.
            Log.Information("Get varaibles from page");

            List<PostParameter> result = new List<PostParameter>();
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlPage);

            CheckLogout(htmlDoc);

            int count = 1;
            // When pswd is false, a second wimToken input ends the scan through break. Example:
            // fields a, wimToken, b, wimToken, c yield only a, wimToken and b. When pswd is true,
            // every field is collected.
            bool wimTokenSeen = false;
            // The first dnsServers input is omitted, matching ScrapeNetworkSettings, and later
            // dnsServers inputs are kept.
            bool skipDnsServers = true;
            var elements = htmlDoc.DocumentNode.SelectNodes("//input | //textarea | //select");

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    if (element.Name == "input")
                    {
                        // The type test looks for the literal text type="radio" or type="checkbox"
                        // in the outer HTML, so it depends on the double-quoted form in the
                        // markup.
                        if (element.OuterHtml.Contains("type=\"radio\"") || element.OuterHtml.Contains("type=\"checkbox\""))
                        {
                            // Only checked radios and checkboxes are sent, and they need both name
                            // and value attributes because these are read without a null check.
                            if (element.Attributes.Contains("checked"))
                            {
                                result.Add(FillParameter(count++, element.Attributes["name"].Value, element.Attributes["value"].Value));
                            }
                        }
                        else if (!element.OuterHtml.Contains("type=\"button\"") && !element.OuterHtml.Contains("disabled=\"true\"") && element.Attributes["value"] is not null && element.Attributes["name"] is not null)
                        {
                            if (!pswd && element.Attributes["name"].Value == "wimToken")
                            {
                                // break exits the whole foreach, not just this element, so nothing
                                // after the second token is collected.
                                if (wimTokenSeen)
                                    break;

                                wimTokenSeen = true;
                            }

                            if (element.Attributes["name"].Value == "dnsServers" && skipDnsServers)
                            {
                                skipDnsServers = false;
                                // continue skips only this one input; the flag is cleared so later
                                // dnsServers inputs are added.
                                continue;
                            }
                            result.Add(FillParameter(count++, element.Attributes["name"].Value, element.Attributes["value"].Value));
                        }
                    }
                    else if (element.Name == "textarea")
                    {
                        // Textareas without a name cannot be posted and are left out.
                        if (element.Attributes["name"] is not null)
                        {
                            // A textarea's value is its text content.
                            string value = HtmlEntity.DeEntitize(element.InnerText);
                            result.Add(FillParameter(count++, element.Attributes["name"].Value, value));
                        }
                    }
                    else if (element.Name == "select")
                    {
                        // A select with no option marked selected is omitted; a selected option
                        // without a value gives an empty string. The select's name attribute is
                        // read without a null check.
                        var selectedOption = element.SelectSingleNode(".//option[@selected]");
                        if (selectedOption != null)
                        {
                            string selectedValue = selectedOption.GetAttributeValue("value", "");
                            result.Add(FillParameter(count++, element.Attributes["name"].Value, selectedValue));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one PostParameter from the running number, field name and value; ScrapeAll is its
        /// only caller.
        /// </summary>
        private PostParameter FillParameter(int nr, string name, string value)
        {
            return new PostParameter
            {
                Number = nr,
                Name = name,
                Value = value
            };
        }

        /// <summary>
        /// Public variant for callers holding only the page string. It parses the page itself, then
        /// applies the same test as the private overload.
        /// </summary>
        public void CheckLogout(string htmlPage)
        {
            HtmlDocument htmlDoc = new HtmlDocument();

            htmlDoc.LoadHtml(htmlPage);

            var messageId = htmlDoc.DocumentNode.SelectSingleNode("//input[@name='messageID']");

            if (messageId != null)
            {
                // Throws only when the messageID input's value is exactly "MSG_AUTOLOGOUT"; any
                // other message passes.
                if (messageId.Attributes["value"].Value == "MSG_AUTOLOGOUT")
                    throw new Exception("MSG_AUTOLOGOUT");
            }
        }

        /// <summary>
        /// Throws whenever the parsed markup contains a head element, so an address book response
        /// is accepted only in a form without one.
        /// </summary>
        public void CheckAddressbook(string htmlPage)
        {
            HtmlDocument htmlDoc = new HtmlDocument();

            htmlDoc.LoadHtml(htmlPage);

            if (htmlDoc.DocumentNode.SelectSingleNode("//head") is not null)
            {
                throw new Exception("No correct adressbook received");
            }
        }

        /// <summary>
        /// Overload used by the scrape methods with the document they have already loaded, so the
        /// page is not parsed a second time. It throws an Exception with message "MSG_AUTOLOGOUT",
        /// which callers can match on.
        /// </summary>
        private void CheckLogout(HtmlDocument htmlDoc)
        {
            var messageId = htmlDoc.DocumentNode.SelectSingleNode("//input[@name='messageID']");

            if (messageId != null)
            {
                if (messageId.Attributes["value"].Value == "MSG_AUTOLOGOUT")
                    throw new Exception("MSG_AUTOLOGOUT");
            }
        }
    }
}
