/*
 * Maps printer configuration records between the database entity, which keeps the configuration as
 * Base64-wrapped JSON text, and the DTO that carries it as an object. Reads decode the stored
 * text. Creates and updates encode through SerializerHelper and return whatever
 * PrinterConfigsManager's save returns. Reads find a record by serial number, while updates and
 * deletes use the DTO's Id.
 */
using A_OrderTool.Dal.DbModels;
using A_OrderTool.Dal.Managers;
using A_OrderTool.Domain.Helpers;
using A_OrderTool.Domain.Models;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Domain.Services
{
    public class PrinterConfigService : IPrinterConfigService
    {
        public async Task<PrinterConfigDto?> GetPrinterConfigsBySerialNumberAsync(string databasePath, string SerialNumber)
        {
            PrinterConfigs printerConfigs = await PrinterConfigsManager.GetPrinterConfigsBySerialNumberAsync(databasePath, SerialNumber);

            // Both a missing record and one without stored text give null, so callers cannot tell
            // the two apart.
            if (printerConfigs?.PrinterConfigAsJson == null)
            {
                return null;
            }

            // A non-empty but malformed stored string throws here instead of giving null.
            var deserialisedConf = SerializerHelper<PrinterConfiguration>.DeSerializeString(printerConfigs.PrinterConfigAsJson);

            var printerConfigDto = new PrinterConfigDto
            {
                Id = printerConfigs.Id,
                SerialNumber = printerConfigs.SerialNumber,
                Name = printerConfigs.Name,
                CreateDate = printerConfigs.CreateDate,
                PrinterConfiguration = deserialisedConf,
            };

            return printerConfigDto;
        }

        public async Task<int?> CreatePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig)
        {
            if (printerConfig == null)
            {
                throw new ArgumentNullException(nameof(printerConfig));
            }

            var serializedPrinterConfig = SerializerHelper<PrinterConfiguration>.SerializeObject(printerConfig.PrinterConfiguration);

            if (!string.IsNullOrEmpty(serializedPrinterConfig))
            {
                // The Id keeps its default; only the DTO's serial number, name, date and encoded
                // configuration are copied.
                var printerConfigs = new PrinterConfigs
                {
                    SerialNumber = printerConfig.SerialNumber,
                    Name = printerConfig.Name,
                    CreateDate = printerConfig.CreateDate,
                    PrinterConfigAsJson = serializedPrinterConfig,
                };

                var printerConfigsAdded = await PrinterConfigsManager.SavePrinterConfigsAsync(databasePath, printerConfigs);

                return printerConfigsAdded;
            }
            else
            {
                return null;
            }
        }

        public async Task<int?> UpdatePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig)
        {
            if (printerConfig == null)
            {
                throw new ArgumentNullException(nameof(printerConfig));
            }

            var serializedPrinterConfig = SerializerHelper<PrinterConfiguration>.SerializeObject(printerConfig.PrinterConfiguration);

           // The record is found by Id, not by serial number, so a changed SerialNumber in the DTO
           // is ignored.
           var existingPrinterConfigs  = await PrinterConfigsManager.GetPrinterConfigsByIdAsync(databasePath, printerConfig.Id);

            if (existingPrinterConfigs == null)
            {
                return null;
            }
            else
            {
                // Only the name and configuration text are overwritten; the stored serial number
                // and creation date stay as they were.
                existingPrinterConfigs.Name = printerConfig.Name;
                existingPrinterConfigs.PrinterConfigAsJson = serializedPrinterConfig;

               
            }

            // The same save call as for creation is reused, now with the loaded entity and its Id.
            var printerConfigsAdded = await PrinterConfigsManager.SavePrinterConfigsAsync(databasePath, existingPrinterConfigs);
            return printerConfigsAdded;
        }

        public async Task<int?> DeletePrinterConfigsAsync(string databasePath, PrinterConfigDto printerConfig)
        {
            if (printerConfig == null)
            {
                throw new ArgumentNullException(nameof(printerConfig));
            }

            // Only the DTO's Id is used; its other fields are ignored.
            return await PrinterConfigsManager.DeletePrinterConfigsAsync(databasePath, printerConfig.Id);
        }
    }
}
