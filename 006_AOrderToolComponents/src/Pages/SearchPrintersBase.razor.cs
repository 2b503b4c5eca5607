/*
 * On first render the page awaits the network scan and checks each returned address in turn. It
 * collects the printers the check accepts into Printers, then replaces the list stored for
 * TypePrinter with that result. Any exception is logged and shown as an error snackbar. Searching
 * stays true until the whole attempt ends, whether it succeeds or fails.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Maui.Storage;
using MudBlazor;
using Serilog;

namespace A_OrderTool.Components.Pages;

/// <summary>
/// Searches the local network for printers, stores the found list under TypePrinter and shows each
/// printer as a selectable PrinterDataBlock, with this page as its cascading parent.
/// </summary>
public abstract partial class SearchPrintersBase<TPage> : IDisposable where TPage : SearchPrintersBase<TPage>
{
    /// <summary>
    /// Cancelled by Dispose, so the scan stops probing further addresses once the page is left.
    /// </summary>
    private readonly CancellationTokenSource _search = new();

    [Inject]
    private IPrinterFindService PrinterFindService { get; set; }
    [Inject]
    private IPrinterGenericService PrinterGenericService { get; set; }
    [Inject]
    private IPrinterService PrinterService { get; set; }
    [Inject]
    private ISnackbar Snackbar { get; set; }

    protected abstract string TypePrinter { get; }
    protected abstract int MenuValue { get; }

    public List<PrinterDto> Printers { get; } = new();
    public bool Searching { get; private set; } = true;

    protected override async Task OnInitializedAsync()
    {
        try
        {
            Log.Information($"Searching printers for {TypePrinter}");
            foreach (var ip in await PrinterFindService.SearchIpAddresses(_search.Token))
            {
                // Each check runs on a pool thread, away from the component's dispatcher.
                // Addresses are still checked one after another, which keeps Printers in scan
                // order.
                var printer = await Task.Run(() => PrinterGenericService.CheckAndGetPrinter(FileSystem.AppDataDirectory, ip));
                if (printer != null)
                {
                    Printers.Add(printer);
                }
            }

            // Deleting before creating leaves only this search's result stored. If the scan or a
            // check throws, neither call runs and the old list stays.
            await PrinterService.DeletePrintersAsync(FileSystem.AppDataDirectory, TypePrinter);
            await PrinterService.CreatePrinterAsync(FileSystem.AppDataDirectory, Printers, TypePrinter);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Printer search failed");
            Snackbar.Add(ex.Message, Severity.Error);
        }
        finally
        {
            // Cleared in finally so the page leaves its searching state even after an error; the
            // tests wait on this flag.
            Searching = false;
        }
    }

    /// <summary>
    /// StateHasChanged is protected, so this public wrapper lets a child PrinterDataBlock re-render
    /// the whole list after it changes the selection.
    /// </summary>
    public void RefreshState() => StateHasChanged();

    /// <summary>
    /// A scan cut short still returns the addresses found so far, which are then checked and stored
    /// as usual.
    /// </summary>
    public void Dispose() => _search.Cancel();
}
