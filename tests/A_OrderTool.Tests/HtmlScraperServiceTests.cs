/*
 * Checks how HtmlScraperService reads printer web-form pages into settings objects and into the
 * numbered list of posted fields, and how it rejects logout pages, pages missing their fields, and
 * files that are not address books. Page wraps the given table cells in a complete page with one
 * form.
 */
using A_OrderTool.HtmlScraper.Services;
using A_OrderTool.Shared.Helpers;
using Xunit;

namespace A_OrderTool.Tests;

public class HtmlScraperServiceTests
{
    private readonly HtmlScraperService scraper = new();

    private static string Page(string cells) => $"<html><head></head><body><form><table><tr>{cells}</tr></table></form></body></html>";

    /// <summary>
    /// The checked radio gives Dhcp. The first dnsServers input is skipped, and the next three
    /// become DNS servers 1 to 3, so a fifth is ignored. A field absent from the page, such as the
    /// subnet mask, stays null.
    /// </summary>
    [Fact]
    public void NetworkSettingsPage()
    {
        var settings = scraper.ScrapeNetworkSettings(Page("""
            <td><input name="hostName" value="RVX-HOST"></td>
            <td><input type="radio" name="dhcpAvailable" value="false"><input type="radio" name="dhcpAvailable" value="true" checked></td>
            <td><input name="nvIpAddress" value="192.0.2.5"></td>
            <td><input name="dnsServers" value="skipped"></td>
            <td><input name="dnsServers" value="dns1"></td>
            <td><input name="dnsServers" value="dns2"></td>
            <td><input name="dnsServers" value="dns3"></td>
            <td><input name="dnsServers" value="dns4"></td>
            """));

        Assert.Equal(("RVX-HOST", "true", "192.0.2.5"), (settings.Hostname!.Value, settings.Dhcp!.Value, settings.Ipv4Address!.Value));
        Assert.Equal(("dns1", "dns2", "dns3"), (settings.DnsServer1!.Value, settings.DnsServer2!.Value, settings.DnsServer3!.Value));
        Assert.Null(settings.SubnetMask);
    }

    [Fact]
    public void ProxySmtpAndFolderPages()
    {
        var proxy = scraper.ScrapeProxySettings(Page("""<td><input type="radio" name="enableProxy" value="true" checked></td><td><input name="portNo" value="8080"></td><td><input name="userName" value="proxyuser"></td>"""));
        Assert.Equal(("true", "8080", "proxyuser"), (proxy.UseProxyServer!.Value, proxy.PortNumber!.Value, proxy.Username!.Value));

        // A select yields its selected option, so the authentication value is "3", not "1".
        var smtp = scraper.ScrapeSmtpSettings(Page("""
            <td><input name="adminMailAddress" value="admin@vendor.example"></td>
            <td><input type="radio" name="smtpOverSSL" value="true" checked></td>
            <td><select name="smtpAuthType"><option value="1">a</option><option value="3" selected>b</option></select></td>
            """));
        Assert.Equal(("admin@vendor.example", "3"), (smtp.AdministratorEmailAddress!.Value, smtp.SmtpAuthenticationEncryption!.Value));
        // The SSL value's type follows its text: "true" is read as a boolean and "2" as an
        // integer, which later drives the conversion in FillImportService.
        Assert.Equal(ValueTypeIndicator.IsBoolean, smtp.UseSsl!.Type);
        var numericSsl = scraper.ScrapeSmtpSettings(Page("""<td><input name="adminMailAddress" value="a"></td><td><input type="radio" name="smtpOverSSL" value="2" checked></td>"""));
        Assert.Equal(ValueTypeIndicator.IsInteger, numericSsl.UseSsl!.Type);

        var folder = scraper.ScrapeFolderData(Page("""<td><input name="smbUserName" value="smb"></td><td><input name="ftpUserName" value="ftp"></td>"""));
        Assert.Equal(("smb", "ftp"), (folder.SmbUsername!.Value, folder.FtpUsername!.Value));
    }

    /// <summary>
    /// A hidden aiTrayId gives the ID of the tray whose selects follow it. The select's id chooses
    /// the tray, so TRY_2_KIND fills Tray2 and TRY_MAN_KIND fills TrayHandFeed. Tray1 is not on the
    /// page and so does not exist.
    /// </summary>
    [Fact]
    public void TrayPageAssignsSelectsToTheTrayNamedBeforeThem()
    {
        var trays = scraper.ScrapeTrayConfiguration(Page("""
            <input type="hidden" name="aiTrayId" value="11">
            <td><select name="local_aszPaperType" id="TRY_2_KIND"><option value="p" selected>p</option></select></td>
            <td><select name="local_abIsAutoTraySelection"><option value="true" selected>on</option></select></td>
            <input type="hidden" name="aiTrayId" value="12">
            <td><select name="local_aszPaperType" id="TRY_MAN_KIND"><option value="p" selected>p</option></select></td>
            <td><select name="local_aszDuplexPrintType"><option value="long" selected>long</option></select></td>
            """));

        Assert.Equal((true, 11, "true"), (trays.Tray2!.TrayExists, trays.Tray2.TrayId, trays.Tray2.AutomaticallySelectPaperTray!.Value));
        Assert.Equal((true, 12, "long"), (trays.TrayHandFeed!.TrayExists, trays.TrayHandFeed.TrayId, trays.TrayHandFeed.ApplyDuplex!.Value));
        Assert.False(trays.Tray1!.TrayExists);
    }

    [Fact]
    public void ScrapeAllCollectsTheFormAsItIsPostedBack()
    {
        var html = Page("""
            <td><input name="wimToken" value="t1"></td>
            <td><input type="radio" name="mode" value="a"><input type="radio" name="mode" value="b" checked></td>
            <td><input type="checkbox" name="flag" value="on" checked><input type="checkbox" name="other" value="on"></td>
            <td><input name="dnsServers" value="first"><input name="dnsServers" value="second"></td>
            <td><select name="choice"><option value="x">x</option><option value="y" selected>y</option></select></td>
            <td><textarea name="note">line &amp; text</textarea></td>
            <td><input type="button" name="btn" value="go"><input name="off" value="v" disabled="true"></td>
            <td><input name="wimToken" value="t2"><input name="after" value="z"></td>
            """);

        // Entries are numbered from 1, and a radio or checkbox counts only when checked, so
        // "other" is absent. Repeated dnsServers appear once, holding "second". The textarea text
        // is HTML-decoded. Button and disabled inputs are left out, and the list stops before the
        // second wimToken.
        var parameters = scraper.ScrapeAll(html);
        Assert.Equal(
            [(1, "wimToken", "t1"), (2, "mode", "b"), (3, "flag", "on"), (4, "dnsServers", "second"), (5, "choice", "y"), (6, "note", "line & text")],
            parameters.Select(p => (p.Number, p.Name!, p.Value!)));

        // With pswd set, the second wimToken and the field after it are kept as entries 7 and 8.
        var withPassword = scraper.ScrapeAll(html, pswd: true);
        Assert.Equal(["wimToken", "after"], withPassword.Skip(6).Select(p => p.Name!));
    }

    [Fact]
    public void WrongPagesLogoutAndAddressBookAreRejected()
    {
        // A page whose messageID is MSG_AUTOLOGOUT makes scraping throw with that ID as the
        // message, even though the page has a hostName. CheckLogout passes for a page without it.
        var logout = Page("""<td><input name="messageID" value="MSG_AUTOLOGOUT"></td><td><input name="hostName" value="h"></td>""");
        Assert.Equal("MSG_AUTOLOGOUT", Assert.Throws<Exception>(() => scraper.ScrapeNetworkSettings(logout)).Message);
        Assert.Throws<Exception>(() => scraper.CheckLogout(logout));
        scraper.CheckLogout(Page(""));

        Assert.Throws<Exception>(() => scraper.ScrapeNetworkSettings(Page("<td><input name=\"other\" value=\"x\"></td>")));
        Assert.Throws<Exception>(() => scraper.ScrapeProxySettings(Page("")));
        Assert.Throws<Exception>(() => scraper.ScrapeSmtpSettings(Page("")));
        Assert.Throws<Exception>(() => scraper.ScrapeFolderData(Page("")));

        // An HTML page is rejected as an address book, while text that starts with the
        // "#ADDRESSBOOK" line passes.
        Assert.Throws<Exception>(() => scraper.CheckAddressbook(Page("")));
        scraper.CheckAddressbook("#ADDRESSBOOK\nname,mail\n");
    }
}
