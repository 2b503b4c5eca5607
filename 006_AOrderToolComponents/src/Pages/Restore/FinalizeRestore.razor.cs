/*
 * Razor component code-behind that takes an error flag and serial number from its parent, gets
 * localizers and a REST service by injection, and logs once on initialization.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Serilog;

namespace A_OrderTool.Components.Pages.Restore;
public partial class FinalizeRestore
{
    [Inject]
    private IStringLocalizer<AOrderToolPrinterConfigData> LocalizerPrinterConfig { get; set; }
    [Inject]
    private IStringLocalizer<AOrderToolGeneral> Localizer { get; set; }
    [Inject]
    private IRestServices RestApiServices { get; set; }

    [Parameter] public bool Error { get; set; }
    [Parameter] public string SerialNumber { get; set; }


    /// <summary>
    /// Runs once per component instance before the first render, so this logs the page load and not
    /// each re-render.
    /// </summary>
    protected override void OnInitialized()
    {
        Log.Information("Loading Finalize page restore");
    }
}
