/*
 * Checks that the printer-settings HTTP client fetches each settings page from its fixed path and
 * sends the session cookies. It uses a local listener that answers like the printer's web server.
 * Printer builds that listener and a login pointing at it, the test calls each fetch method in
 * turn, and then it swaps the session id to show that a rejected session surfaces as an exception.
 */
using A_OrderTool.Printers.Services;
using A_OrderTool.Shared.Models;
using Xunit;

namespace A_OrderTool.Tests;

public class HttpGetServiceTests
{
    private static System.Net.HttpListener Printer(out LoginResult login)
    {
        var server = TestHelpers.Serve(context =>
        {
            var cookies = context.Request.Cookies;
            // Both cookies must match or every request gets 403, which is what makes the
            // expired-session call at the end fail.
            if (cookies["cookieOnOffChecker"]?.Value != "on" || cookies["wimsesid"]?.Value != "session-1")
            {
                return TestHelpers.Write(context, "no session", 403);
            }

            var path = context.Request.Url!.AbsolutePath;
            // deliConfGet.cgi answers 404 with an empty body; every other path echoes "page " plus
            // the path, so each assertion proves exactly which path was requested.
            return path.EndsWith("deliConfGet.cgi") ? TestHelpers.Write(context, "", 404) : TestHelpers.Write(context, "page " + path);
        }, out var baseUrl);
        // The login carries the listener's base URL and the same session id the handler checks
        // for.
        login = new LoginResult { PrefixAdress = baseUrl, Wimsideid = "session-1" };
        return server;
    }

    [Fact]
    public async Task SettingsPagesAreFetchedWithTheSessionCookies()
    {
        using var server = Printer(out var login);
        var service = new HttpGetService();

        Assert.Equal("page /web/entry/en/websys/netw/getTcp.cgi", await service.GetNetworkSettings(login));
        Assert.Equal("page /web/entry/en/websys/atRemote/atRemoteProxyGet.cgi", await service.GetProxySettings(login));
        Assert.Equal("page /web/entry/en/websys/deliMail/mailConfGet.cgi", await service.GetSmtpSettings(login));
        Assert.Equal("page /web/entry/en/websys/config/getPaperConfig.cgi", await service.GetTrayConfiguration(login));
        // This call hits the 404 path, and the expected "NotFound" text shows the status name is
        // returned instead of an exception being thrown.
        Assert.Equal("NotFound", await service.GetFolderData(login));
        var addressBook = await service.GetAddressbook(login, TestHelpers.DatabasePath);
        Assert.Equal("page /web/entry/en/address/adrsFileDownload.cgi/RALVIRIX_addr.udf", await addressBook.Content.ReadAsStringAsync());
        // Only checks that the wait completes, since getTcp.cgi answers 200 here.
        await service.WaitForNetworkSettings(login);

        // The login object is changed in place, so the next request sends the wrong id, gets 403
        // and must throw HttpRequestException.
        login.Wimsideid = "expired";
        await Assert.ThrowsAsync<HttpRequestException>(() => service.GetNetworkSettings(login));
    }
}
