/*
 * Combines stored printer lists, saved configurations and network probing: listing printers with a
 * saved-config flag, probing an IP address, finding a printer by serial number, replacing one in
 * its list, and saving configurations.
 */
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Domain.Services.Interfaces
{
    public interface IPrinterGenericService
    {
        Task<List<PrinterDto>?> GetSavedPrintersAsync(string databasePath, string type);

        PrinterDto? CheckAndGetPrinter(string databasePath, string ip);

        PrinterDto? GetPrinter(string serialNumber, List<PrinterDto>? printers);

        Task<PrinterDto?> GetPrinterAsync(string databasePath, string serialNumber, string type);

        Task<bool> UpdatePrinterAsync(string databasePath, PrinterDto printer, string type);

        Task<int?> CreatePrinterConfigAsync(string databasePath, PrinterConfigDto printerConfigDto);
    }
}
