/*
 * Renders the app's pages and components with bUnit against the same singleton services the app
 * registers, and checks their markup, link targets and side effects. A local HTTP listener answers
 * the version check. MAUI Preferences and Application.Current are set so that pages can read
 * settings and quit. The UI culture is fixed to English so that the text assertions hold. The two
 * search tests run the real network scan through PrinterFindService.
 */
using A_OrderTool.Components.Pages;
using A_OrderTool.Components.Pages.PagesBackup;
using A_OrderTool.Components.Pages.Restore;
using A_OrderTool.Components.RemComponents;
using A_OrderTool.Domain.Services;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Printers.Services;
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Models;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using MudBlazor;
using MudBlazor.Services;
using System.Globalization;
using System.Text.Json;
using Xunit;

namespace A_OrderTool.Tests;

/// <summary>
/// IAsyncLifetime lets the bUnit context be disposed asynchronously after each test. xUnit builds a
/// fresh instance, and so a fresh context, per test.
/// </summary>
public class ComponentTests : IAsyncLifetime
{
    private readonly BunitContext ctx = new();
    /// <summary>
    /// Replaces Application.Current so that a page's call to Quit is recorded instead of ending the
    /// test run.
    /// </summary>
    private readonly RecordingApplication application = new();

    public ComponentTests()
    {
        var Services = ctx.Services;
        Services.AddMudServices();
        Services.AddLocalization();
        Services.AddSingleton<IRestServices, RestServices>();
        Services.AddSingleton<IPrinterService, PrinterService>();
        Services.AddSingleton<IPrinterConfigService, PrinterConfigService>();
        Services.AddSingleton<IPrinterGenericService, PrinterGenericService>();
        Services.AddSingleton<ISnmpService, SnmpService>();
        Services.AddSingleton<IPrinterFindService, PrinterFindService>();
        // Loose mode answers MudBlazor's JavaScript calls with default values instead of failing
        // on calls that were not set up.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        // MudBlazor popovers, such as the MudSelect list, need this provider rendered in the same
        // context.
        ctx.Render<MudPopoverProvider>();
        Microsoft.Maui.Controls.Application.Current = application;
        // Preferences and culture are process-wide, so each test starts from English whatever an
        // earlier test chose.
        Preferences.Set("Language", "en-US");
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync() => await ctx.DisposeAsync();

    private class RecordingApplication : Microsoft.Maui.Controls.Application
    {
        public bool HasQuit { get; private set; }
        public override void Quit() => HasQuit = true;
    }

    /// <summary>
    /// Starts a listener that answers every request with a successful response wrapping a version
    /// result, and points the RestDefaultUrl preference at it. When correct is false,
    /// IsVersionCorrect is false and Message carries the update text that the outdated-version test
    /// expects in a snackbar. Callers dispose the listener with using.
    /// </summary>
    private static System.Net.HttpListener VersionServer(bool correct)
    {
        var server = TestHelpers.Serve(context =>
        {
            var result = new RalvirixEasyMigrateVersionDto { IsVersionCorrect = correct, Message = correct ? "" : "Please update to 9.0.0" };
            return TestHelpers.Write(context, JsonSerializer.Serialize(new RalvirixEasyMigrateResponseDto<RalvirixEasyMigrateVersionDto> { IsSucces = true, HasResult = true, Result = result }));
        }, out var url);
        Preferences.Set("RestDefaultUrl", url);
        return server;
    }

    /// <summary>
    /// Every field comes from serial; for example, "N1" gives model "Model N1" and location "Room
    /// N1", as asserted for the data block.
    /// </summary>
    private static PrinterDto StoredPrinter(string serial) => new()
    {
        Printer = new Printer { IpAdress = "printer.test", PrinterInfo = new PrinterInfo { SerialNumber = serial, ModelName = "Model " + serial, Location = "Room " + serial } },
    };

    /// <summary>
    /// Stores a Backup list before rendering Home and expects it gone afterwards. The Continue
    /// button stays disabled until the terms checkbox is ticked.
    /// </summary>
    [Fact]
    public async Task HomeClearsPrinterListsAndContinueWaitsForTheTerms()
    {
        using var server = VersionServer(correct: true);
        Preferences.Set("AgreementTerms", "false");
        await new PrinterService().CreatePrinterAsync(TestHelpers.DatabasePath, [StoredPrinter("H1")], "Backup");

        var home = ctx.Render<Home>();
        // The version check is asynchronous, so the test waits up to 5 s for the button to appear.
        home.WaitForAssertion(() => Assert.NotEmpty(home.FindComponents<MudButton>()), TimeSpan.FromSeconds(5));
        Assert.True(home.FindComponents<MudButton>().Single().Instance.Disabled);
        Assert.Null(await new PrinterService().GetPrintersByTypeAsync(TestHelpers.DatabasePath, "Backup"));

        home.Find("input[type=checkbox]").Change(true);
        Assert.False(home.FindComponents<MudButton>().Single().Instance.Disabled);
        Assert.Equal("Continue", home.Find("a[href='/homeSecond']").TextContent);
    }

    /// <summary>
    /// With an outdated version, Home shows the unsupported notice and the server's message as a
    /// snackbar, and its only button quits the application.
    /// </summary>
    [Fact]
    public void HomeShowsTheServersMessageAndExitForAnOutdatedVersion()
    {
        using var server = VersionServer(correct: false);

        var home = ctx.Render<Home>();
        home.WaitForAssertion(() => Assert.Contains("no longer supported", home.Markup), TimeSpan.FromSeconds(5));
        Assert.Contains(ctx.Services.GetRequiredService<ISnackbar>().ShownSnackbars, s => s.Message == "Please update to 9.0.0");
        Assert.Contains("href=\"https://www.vendor.example/download\"", home.Markup);

        home.FindComponents<MudButton>().Single().Find("button").Click();
        Assert.True(application.HasQuit);
    }

    /// <summary>
    /// Choosing nl-NL in the language select must store it under the "Language" preference and
    /// re-render the texts in Dutch.
    /// </summary>
    [Fact]
    public async Task HomeStoresTheChosenLanguageAndShowsItsTexts()
    {
        using var server = VersionServer(correct: true);
        var home = ctx.Render<Home>();
        Assert.Contains("Before you start", home.Markup);
        home.WaitForAssertion(() => Assert.NotEmpty(home.FindComponents<MudButton>()), TimeSpan.FromSeconds(5));

        var select = home.FindComponent<MudSelect<CultureInfo>>();
        // ValueChanged is raised through InvokeAsync so that it runs on the renderer's dispatcher,
        // as a user's change would.
        await home.InvokeAsync(() => select.Instance.ValueChanged.InvokeAsync(new CultureInfo("nl-NL")));

        Assert.Equal("nl-NL", Preferences.Get("Language", ""));
        home.WaitForAssertion(() => Assert.Contains("Voordat u begint", home.Markup));
    }

    /// <summary>
    /// Rendering HomeSecond alone sets AgreementTerms to "true", and its button leads to
    /// /searchBackup.
    /// </summary>
    [Fact]
    public void HomeSecondAcceptsTheTermsAndLeadsToTheBackupSearch()
    {
        Preferences.Set("AgreementTerms", "false");
        var page = ctx.Render<HomeSecond>();

        Assert.Equal("true", Preferences.Get("AgreementTerms", "false"));
        Assert.Contains("What does this tool do?", page.Markup);
        Assert.Contains("Keep the printer switched on", page.Markup);
        Assert.Equal("/searchBackup", page.FindComponent<MudButton>().Instance.Href);
    }

    /// <summary>
    /// Success links back to /searchBackup, and its second button quits. Error shows a help link
    /// and leads back to the connected-printers page for the given serial.
    /// </summary>
    [Fact]
    public void FinalizeRestoreShowsSuccessOrErrorWithTheirButtons()
    {
        var success = ctx.Render<FinalizeRestore>(p => p.Add(x => x.Error, false).Add(x => x.SerialNumber, "F1"));
        Assert.Contains("The settings were restored.", success.Markup);
        Assert.Equal("/searchBackup", success.FindComponents<MudButton>()[0].Instance.Href);
        success.FindComponents<MudButton>()[1].Find("button").Click();
        Assert.True(application.HasQuit);

        var error = ctx.Render<FinalizeRestore>(p => p.Add(x => x.Error, true).Add(x => x.SerialNumber, "F1"));
        Assert.Contains("The settings could not be restored.", error.Markup);
        Assert.Equal("https://www.vendor.example/help/restore", error.FindComponent<MudLink>().Instance.Href);
        Assert.Equal("/connectedPrintersRestore/F1", error.FindComponents<MudButton>()[0].Instance.Href);
    }

    /// <summary>
    /// For each menu and step, the header shows a title and one icon per dot, with the current
    /// step's dot larger. For example, menu 2 at step 3 gives five dots sized Small, Small, Medium,
    /// Small, Small; menu 1 gives none.
    /// </summary>
    [Theory]
    [InlineData(2, 3, 1, "Connected printers", 5)]
    [InlineData(3, 6, 1, "Finish the restore", 6)]
    [InlineData(2, 1, 2, "Add a printer by hand", 5)]
    [InlineData(1, 1, 1, "Before you start", 0)]
    public void ApplicationHeaderShowsTheStepTitleAndItsDots(int menu, int step, int subStep, string title, int dots)
    {
        var header = ctx.Render<ApplicationHeader>(p => p.Add(x => x.SetMenuValue, menu).Add(x => x.SetStepperValue, step).Add(x => x.SetSubStepperValue, subStep));

        Assert.Equal(title, header.Find("strong").TextContent);
        var sizes = header.FindComponents<MudIcon>().Select(i => i.Instance.Size).ToList();
        Assert.Equal(dots, sizes.Count);
        Assert.Equal(Enumerable.Range(1, dots).Select(i => i == step ? Size.Medium : Size.Small), sizes);
    }

    /// <summary>
    /// Also checks that a NotClickablePrinterDataBlock rendered without Data still lays out its
    /// three line breaks.
    /// </summary>
    [Fact]
    public void DataBlocksShowTheirPrinterOrBackup()
    {
        var created = new DateTime(2026, 3, 4, 15, 42, 0);
        var backup = ctx.Render<BackupDataBlock>(p => p.Add(x => x.Data, new PrinterConfigDto { SerialNumber = "B1", CreateDate = created }).Add(x => x.Location, "Hall"));
        Assert.Equal(["B1", "Hall", created.ToString("g")], backup.FindAll("p").Select(e => e.TextContent));

        var block = ctx.Render<NotClickablePrinterDataBlock>(p => p.Add(x => x.Data, StoredPrinter("N1")));
        Assert.Equal(["N1", "Model N1", "Room N1"], block.FindAll("p").Select(e => e.TextContent));
        Assert.Equal(3, ctx.Render<NotClickablePrinterDataBlock>().FindAll("p br").Count);

        Assert.Contains("Restore from a saved backup", ctx.Render<RestoreOptionBlock>().Markup);
    }

    /// <summary>
    /// The full scan runs first, hence the 20 s wait. The test then adds a second, already selected
    /// printer and clicks the first block. Selecting it must clear the other, so exactly one block
    /// shows the selection icon.
    /// </summary>
    [Fact]
    public void BackupSearchListsThePrinterAndSelectsOneAtATime()
    {
        var page = ctx.Render<SearchPrintersBackup>();
        page.WaitForAssertion(() => Assert.False(page.Instance.Searching), TimeSpan.FromSeconds(20));
        Assert.Equal("Searching for printers", page.Find("strong").TextContent);
        Assert.Contains("RVX3000-0001", page.Markup);
        Assert.Contains("Floor 2, copy room", page.Markup);

        var other = StoredPrinter("S2");
        other.IsSelected = true;
        page.Instance.Printers.Add(other);
        // Render is needed because Printers was changed from outside the component.
        page.Render();
        page.FindComponents<PrinterDataBlock>()[0].Find("button").Click();

        Assert.Equal([true, false], page.Instance.Printers.Select(p => p.IsSelected));
        Assert.Single(page.FindComponents<PrinterDataBlock>()[0].FindComponents<MudIcon>());
        Assert.Empty(page.FindComponents<PrinterDataBlock>()[1].FindComponents<MudIcon>());
    }

    /// <summary>
    /// The search stores its list under "Restore", and ConnectedPrintersRestore, rendered in the
    /// same test, must show that stored printer's model for the serial.
    /// </summary>
    [Fact]
    public void RestoreSearchStoresThePrinterThatTheConnectedPageShows()
    {
        var search = ctx.Render<SearchPrintersRestore>();
        search.WaitForAssertion(() => Assert.False(search.Instance.Searching), TimeSpan.FromSeconds(20));
        Assert.Equal(6, search.FindComponents<MudIcon>().Count);

        var connected = ctx.Render<ConnectedPrintersRestore>(p => p.Add(x => x.SerialNumber, "RVX3000-0001"));
        connected.WaitForAssertion(() => Assert.Contains("Ralvirix IM C3000", connected.Markup));
        Assert.Equal("Connected printers", connected.Find("strong").TextContent);
    }
}
