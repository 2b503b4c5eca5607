using A_OrderTool.Domain.Services;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using System.Drawing.Printing;
using Serilog;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Microsoft.Extensions.Localization;
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Framework;
using Microsoft.Maui.Storage;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System.Globalization;
#if WINDOWS
using Microsoft.UI.Composition;
using Microsoft.UI.Composition.SystemBackdrops;
using ApplicationModel = Microsoft.Maui.ApplicationModel;

#endif
namespace A_OrderTool.Components.Pages;

[Route("/")]
public partial class Home
{
    public bool AgreementTerms { get; set; } = Preferences.Get("AgreementTerms", "false") == "true";
    public bool? VersionCheck { get; set; }

    [Inject]
    private ISnackbar? Snackbar { get; set; }

    [Inject]
    private IRestServices RestApiServices { get; set; }

    [Inject]
    private IPrinterService PrinterService { get; set; }

    [Inject]
    private IStringLocalizer<AOrderToolPrinterConfigData>? LocalizerPrinterConfig { get; set; }

    [Inject]
    private IStringLocalizer<AOrderToolGeneral>? Localizer { get; set; }

    private CultureInfo[] cultures = new[]
    {
        new CultureInfo("en-US"),
        new CultureInfo("nl-NL"),
        new CultureInfo("de-DE"),
        new CultureInfo("es-ES"),
        new CultureInfo("fr-FR"),
        new CultureInfo("it-IT"),
        new CultureInfo("pt-PT")
    };

    private CultureInfo Culture
    {
        get => CultureInfo.CurrentCulture;
        set
        {
            if (CultureInfo.CurrentCulture != value)
            {
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;

                Preferences.Set("Language", value.Name);
            }
        }
    }

    protected override async Task OnInitializedAsync()
    {
        string language = string.Empty;
        CultureInfo culture = new CultureInfo("en-US");

        try
        {
            language = Microsoft.Maui.Storage.Preferences.Get("Language", "en-US");
            culture = new CultureInfo(language);

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            Log.Information("Loading start page");

            await PrinterService.DeleteAllPrintersAsync(FileSystem.AppDataDirectory);

            var versionDto = new VersionDto()
            {
                Major = Microsoft.Maui.ApplicationModel.AppInfo.Version.Major,
                Minor = Microsoft.Maui.ApplicationModel.AppInfo.Version.Minor,
                Build = Microsoft.Maui.ApplicationModel.AppInfo.Version.Build
            };

            ApplicationActionResult result = await RestApiServices.IsAppVersionValidAsync(versionDto, Microsoft.Maui.Storage.Preferences.Default.Get("RestDefaultUrl", "https://localhost:7140"));

            if (!result.Success && !string.IsNullOrEmpty(result.ErrorMessage))
            {
                Snackbar.Add(result.ErrorMessage, Severity.Error);
                Log.Error(result.ErrorMessage);

                VersionCheck = false;
            }

            VersionCheck = result.Success;
        }
        catch (Exception ex)
        {
            if (language == "nl-NL")
                Snackbar.Add("De volgende fout is opgetreden: " + ex.Message + ". Start de app opnieuw op of neem contact op met uw Ralvirix contact persoon.", Severity.Error);
            else
                Snackbar.Add("The following exception: " + ex.Message + " occured. Try again of contact your Ralvirix Contact person", Severity.Error);
        }
    }

    protected void Exit()
    {
        Microsoft.Maui.Controls.Application.Current?.Quit();
    }
}
