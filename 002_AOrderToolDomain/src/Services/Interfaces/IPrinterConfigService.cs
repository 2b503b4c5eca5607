/*
 * Contract for storing printer configuration records, read by serial number but updated and
 * deleted by Id; every call takes the database path to work on.
 */
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Domain.Services.Interfaces
{
    public interface IPrinterConfigService
    {
        Task<PrinterConfigDto?> GetPrinterConfigsBySerialNumberAsync(string databasePath, string SerialNumber);

        Task<int?> CreatePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig);

        Task<int?> UpdatePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig);

        Task<int?> DeletePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig);


    }
}
