/*
 * Stores each printer type's entire PrinterDto list as one Printers entity, whose
 * PrinterListAsJson column holds the list as Base64-wrapped JSON. Reads decode it with
 * SerializerHelper. Create and update encode the whole list and save it through PrintersManager,
 * so every change replaces the full list for that type.
 */
using A_OrderTool.Dal.DbModels;
using A_OrderTool.Dal.Managers;
using A_OrderTool.Domain.Helpers;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Domain.Services
{
    using Printers = A_OrderTool.Dal.DbModels.Printers;

    public class PrinterService : IPrinterService
    {
        public async Task<List<PrinterDto>?> GetPrintersByTypeAsync(string databasePath, string type)
        {
            Printers printers = await PrintersManager.GetPrintersByTypeAsync(databasePath,type);
            // No entity for the type, or one with no stored text, gives null rather than an empty
            // list.
            if (printers?.PrinterListAsJson == null)
            {
                return null;
            }

            var deserialisedPrinters = SerializerHelper<List<PrinterDto>>.DeSerializeString(printers.PrinterListAsJson);
            return deserialisedPrinters;
        }

        public async Task<int?> CreatePrinterAsync(string databasePath, List<PrinterDto> printers, string Type)
        {
            var serializedPrinters = SerializerHelper<List<PrinterDto>>.SerializeObject(printers);
            if (!string.IsNullOrEmpty(serializedPrinters))
            {
                // The entity gets only the type and the encoded list; no check is made for an
                // existing entity of the same type.
                var printersEntity = new Printers
                {
                    Type = Type,
                    PrinterListAsJson = serializedPrinters,
                };

                var printersAdded = await PrintersManager.SavePrintersAsync(databasePath,printersEntity);

                return printersAdded;
            }
            else
            {
                return null;
            }
        }

        public async Task<int?> UpdatePrinterAsync(string databasePath, List<PrinterDto> printers, string type)
        {
            var serializedPrinters = SerializerHelper<List<PrinterDto>>.SerializeObject(printers);

            // The list is encoded first and then written onto the existing entity for the type.
            // The result is null when no entity of that type exists, so this method never creates
            // one.
            var existingPrinter = await PrintersManager.GetPrintersByTypeAsync(databasePath,type);
            if(existingPrinter != null)
            {
                existingPrinter.PrinterListAsJson = serializedPrinters;

                return await PrintersManager.SavePrintersAsync(databasePath, existingPrinter);
            }

            return null;
        }


        public async Task<bool> DeletePrintersAsync(string databasePath, string type)
        {
            // Every entity is loaded and filtered in memory. Each match is deleted one call at a
            // time, and the method returns true whatever the deletes report.
            var printers = await PrintersManager.GetAllAsync(databasePath);
            foreach (var printer in printers)
            {
                if(printer.Type == type)
                {
                    await PrintersManager.DeletePrintersAsync(databasePath, printer.Id);
                }
            }

            return true;
        }

        public async Task<bool> DeleteAllPrintersAsync(string databasePath)
        {
            // Same loop as DeletePrintersAsync without the type filter.
            var printers = await PrintersManager.GetAllAsync(databasePath);
            foreach (var printer in printers)
            {
                await PrintersManager.DeletePrintersAsync(databasePath, printer.Id);
            }

            return true;
        }
    }
}
