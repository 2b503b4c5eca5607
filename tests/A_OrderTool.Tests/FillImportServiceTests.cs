/*
 * Checks that FillImportService writes saved settings into the parameter list of a printer's web
 * form, matching entries by name and keeping their order. Each fill method must return true on
 * success and false for missing input. Parameters builds the list from name and value pairs, and
 * Pairs flattens it back for comparison.
 */
using A_OrderTool.Printers.Services;
using A_OrderTool.Shared.Helpers;
using A_OrderTool.Shared.Models;
using Xunit;

namespace A_OrderTool.Tests;

public class FillImportServiceTests
{
    private readonly FillImportService service = new();

    /// <summary>
    /// Numbers entries from 1 in the given order; for example, two pairs become Number 1 and Number
    /// 2.
    /// </summary>
    private static List<PostParameter> Parameters(params (string Name, string Value)[] pairs) =>
        pairs.Select((p, i) => new PostParameter { Number = i + 1, Name = p.Name, Value = p.Value }).ToList();

    private static IEnumerable<(string, string)> Pairs(List<PostParameter> parameters) => parameters.Select(p => (p.Name!, p.Value!));

    /// <summary>
    /// The value of nvDomainNameUi moves into nvDomainName, and the UI entry is removed, so seven
    /// entries become six. The host name is replaced, but nvIpAddress keeps "old" because its
    /// IsSelected is false. The three dnsServers entries take DNS servers 1 to 3 in order. Null
    /// settings return false.
    /// </summary>
    [Fact]
    public void NetworkSettingsFillTheFormWithUiCorrectionAndDnsOrder()
    {
        var parameters = Parameters(("nvDomainNameUi", "from-ui"), ("nvDomainName", "old"), ("hostName", "old"), ("nvIpAddress", "old"),
            ("dnsServers", ""), ("dnsServers", ""), ("dnsServers", ""));
        var settings = new NetworkSettings
        {
            Hostname = new Hostname { Value = "new-host" },
            Ipv4Address = new Ipv4Address { Value = "192.0.2.9", IsSelected = false },
            DnsServer1 = new DnsServer { Value = "d1" },
            DnsServer2 = new DnsServer { Value = "d2" },
            DnsServer3 = new DnsServer { Value = "d3" },
        };

        Assert.True(service.FillNetworkSettings(settings, ref parameters));
        Assert.Equal([("nvDomainName", "from-ui"), ("hostName", "new-host"), ("nvIpAddress", "old"), ("dnsServers", "d1"), ("dnsServers", "d2"), ("dnsServers", "d3")], Pairs(parameters));
        Assert.False(service.FillNetworkSettings(null!, ref parameters));
    }

    [Fact]
    public void ProxySmtpAndFolderSettingsFillTheirFields()
    {
        var proxy = Parameters(("enableProxy", "false"), ("address", ""), ("portNo", ""), ("userName", ""));
        // Each field goes to the parameter of its form name, and entries keep their positions.
        Assert.True(service.FillProxySettings(new ProxySettings { UseProxyServer = new UseProxyServer { Value = "true" }, ProxyAddress = new ProxyAddress { Value = "proxy" }, PortNumber = new PortNumber { Value = "8080" }, Username = new Username { Value = "u" } }, ref proxy));
        Assert.Equal([("enableProxy", "true"), ("address", "proxy"), ("portNo", "8080"), ("userName", "u")], Pairs(proxy));

        var smtp = Parameters(("adminMailAddress", ""), ("smtpServerName", ""), ("smtpAuthType", ""));
        Assert.True(service.FillSmtpSettings(new SmtpSettings { AdministratorEmailAddress = new AdministratorEmailAddress { Value = "a@vendor.example" }, SmtpServerName = new SmtpServerName { Value = "mail" }, SmtpAuthenticationEncryption = new SmtpAuthenticationEncryption { Value = "3" } }, ref smtp));
        Assert.Equal([("adminMailAddress", "a@vendor.example"), ("smtpServerName", "mail"), ("smtpAuthType", "3")], Pairs(smtp));

        var folder = Parameters(("smbUserName", ""), ("ftpUserName", ""));
        Assert.True(service.FillFolderData(new FolderData { SmbUsername = new SmbUsername { Value = "smb" }, FtpUsername = new FtpUsername { Value = "ftp" } }, ref folder));
        Assert.Equal([("smbUserName", "smb"), ("ftpUserName", "ftp")], Pairs(folder));
    }

    /// <summary>
    /// The saved SSL value is converted to the type the form already holds. When the form holds a
    /// number, a saved boolean "true" becomes "2" and "false" becomes "1". When the form holds a
    /// boolean, a saved integer "2" becomes "true" and "1" becomes "false". A saved integer placed
    /// into a number field is copied as it is.
    /// </summary>
    [Theory]
    [InlineData("true", ValueTypeIndicator.IsBoolean, "1", "2")]
    [InlineData("false", ValueTypeIndicator.IsBoolean, "2", "1")]
    [InlineData("2", ValueTypeIndicator.IsInteger, "false", "true")]
    [InlineData("1", ValueTypeIndicator.IsInteger, "true", "false")]
    [InlineData("2", ValueTypeIndicator.IsInteger, "1", "2")]
    public void SslValueIsConvertedToTheFormsRepresentation(string saved, ValueTypeIndicator savedType, string formValue, string expected)
    {
        var parameters = Parameters(("smtpOverSSL", formValue));
        service.FillSmtpSettings(new SmtpSettings { UseSsl = new UseSsl { Value = saved, Type = savedType } }, ref parameters);
        Assert.Equal(expected, parameters.Single().Value);
    }

    [Fact]
    public void TraySettingsGoToTheTrayFoundByItsId()
    {
        // Each aiTrayId entry starts a tray section, and the fields after it are filled from the
        // tray with that TrayId. Section 7 gets Tray1, and section 9 gets TrayLarge, for both the
        // local_ and the unprefixed names. Section 99 matches no tray, so its duplex entry keeps
        // "none".
        var parameters = Parameters(("aiTrayId", "7"), ("local_abIsAutoTraySelection", "false"), ("aiTrayId", "9"), ("abIsAutoTraySelection", "false"), ("aszDuplexPrintType", "none"), ("aiTrayId", "99"), ("local_aszDuplexPrintType", "none"));
        var trays = new TrayConfiguration
        {
            Tray1 = new Tray { TrayId = 7, AutomaticallySelectPaperTray = new AutomaticallySelectPaperTray { Value = "true" } },
            TrayLarge = new Tray { TrayId = 9, AutomaticallySelectPaperTray = new AutomaticallySelectPaperTray { Value = "true" }, ApplyDuplex = new ApplyDuplex { Value = "long" } },
        };

        Assert.True(service.FILLTrayConfiguration(trays, ref parameters));
        Assert.Equal(["7", "true", "9", "true", "long", "99", "none"], parameters.Select(p => p.Value!));
    }

    [Fact]
    public void PasswordsFillBothPasswordFields()
    {
        var proxy = Parameters(("passwd1", ""), ("passwd2", ""));
        // The proxy password is passed as Base64 and is written decoded into both password fields.
        Assert.True(service.FILLProxyPassword(Convert.ToBase64String("s3cret"u8.ToArray()), ref proxy));
        Assert.Equal(["s3cret", "s3cret"], proxy.Select(p => p.Value!));

        var smtp = Parameters(("passwdKind", ""), ("passwd1", ""), ("passwd2", ""));
        // The kind goes into passwdKind and the password into both fields. A null password returns
        // false.
        Assert.True(service.FILLPassword("pw", "smtp", ref smtp));
        Assert.Equal(["smtp", "pw", "pw"], smtp.Select(p => p.Value!));
        Assert.False(service.FILLPassword(null, "smtp", ref smtp));
    }
}
