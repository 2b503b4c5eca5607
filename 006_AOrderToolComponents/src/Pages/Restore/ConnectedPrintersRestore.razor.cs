using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Maui.Storage;
using Serilog;

namespace A_OrderTool.Components.Pages.Restore;

/// <summary>
/// Shows the printer with this serial number from the list stored under "Restore".
/// </summary>
public partial class ConnectedPrintersRestore
{
    [Inject]
    private IPrinterGenericService PrinterGenericService { get; set; }

    [Parameter] public string SerialNumber { get; set; }

    private PrinterDto? Printer { get; set; }

    protected override async Task OnInitializedAsync()
    {
        Log.Information("Loading connected printers restore");
        Printer = await PrinterGenericService.GetPrinterAsync(FileSystem.AppDataDirectory, SerialNumber, "Restore");
    }
}
