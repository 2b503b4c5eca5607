/*
 * Contract for keeping printers grouped by a type string, where each type's whole list is stored
 * and replaced as a unit; deletion works per type or on every stored list.
 */
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Domain.Services.Interfaces
{
    public interface IPrinterService
    {
        Task<List<PrinterDto>?> GetPrintersByTypeAsync(string databasePath, string Type);

        Task<int?> CreatePrinterAsync(string databasePath, List<PrinterDto> printers, string Type);

        Task<int?> UpdatePrinterAsync(string databasePath, List<PrinterDto> printers, string Type);

        Task<bool> DeletePrintersAsync(string databasePath, string Type);

        Task<bool> DeleteAllPrintersAsync(string databasePath);
    }
}
