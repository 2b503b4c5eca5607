/*
 * Exercises the app version check against a local listener acting as the REST server. The first
 * test reads back the posted version and flips a captured flag between calls, so one handler
 * serves both the accepted and the outdated answer. The second test covers an empty base URL, a
 * 500 reply and a listener that has been stopped.
 */
using A_OrderTool.Domain.Services;
using A_OrderTool.Shared.DtoModels;
using System.Text.Json;
using Xunit;

namespace A_OrderTool.Tests;

public class RestServicesTests
{
    /// <summary>
    /// One shared version is used so the posted body can be compared with it, and 1.2.3 matches the
    /// outdated message the handler sends.
    /// </summary>
    private static readonly VersionDto ClientVersion = new() { Major = 1, Minor = 2, Build = 3 };

    [Fact]
    public async Task VersionCheckReadsTheServersAnswer()
    {
        VersionDto? posted = null;
        // The handler closure reads this on every request, so changing it later alters the next
        // answer without starting a new server.
        var correct = true;
        using var server = TestHelpers.Serve(async context =>
        {
            Assert.Equal("/api/VersionCheck", context.Request.Url!.AbsolutePath);
            posted = await JsonSerializer.DeserializeAsync<VersionDto>(context.Request.InputStream);
            // The posted version is echoed back as ClientVersion, and Message stays empty when the
            // version is accepted.
            var result = new RalvirixEasyMigrateVersionDto { ClientVersion = posted!, IsVersionCorrect = correct, Message = correct ? "" : "Version 1.2.3 is outdated" };
            await TestHelpers.Write(context, JsonSerializer.Serialize(new RalvirixEasyMigrateResponseDto<RalvirixEasyMigrateVersionDto> { IsSucces = true, HasResult = true, Result = result }));
        }, out var baseUrl);

        var valid = await new RestServices().IsAppVersionValidAsync(ClientVersion, baseUrl);
        Assert.True(valid.Success);
        Assert.Equal(ClientVersion, posted);

        correct = false;
        var outdated = await new RestServices().IsAppVersionValidAsync(ClientVersion, baseUrl);
        Assert.False(outdated.Success);
        Assert.Equal("Version 1.2.3 is outdated", outdated.ErrorMessage);
    }

    [Fact]
    public async Task VersionCheckWithoutUsableServer()
    {
        var empty = await new RestServices().IsAppVersionValidAsync(ClientVersion, "");
        // An empty base URL is rejected before any request is made.
        Assert.Equal((false, "Empty base Url!"), (empty.Success, empty.ErrorMessage));

        using var server = TestHelpers.Serve(context => TestHelpers.Write(context, "", 500), out var baseUrl);
        var failing = await new RestServices().IsAppVersionValidAsync(ClientVersion, baseUrl);
        // A 500 reply with an empty body gives the invalid-response message rather than an
        // exception.
        Assert.Equal((false, "Invalid Rest Response object response"), (failing.Success, failing.ErrorMessage));

        server.Stop();
        var unreachable = await new RestServices().IsAppVersionValidAsync(ClientVersion, baseUrl);
        // After Stop nothing listens at baseUrl, yet the expected result is success, so a
        // connection failure does not mark the version as invalid.
        Assert.True(unreachable.Success);
    }
}
