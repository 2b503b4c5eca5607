/*
 * Sits above the printer list, printer configuration and SNMP services and combines them. Printer
 * lists are loaded whole per type, searched or edited in memory by serial number, and then written
 * back whole. IsConfigSaved on each PrinterDto reflects whether a configuration record exists for
 * its serial number.
 */
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Models;

namespace A_OrderTool.Domain.Services
{
    public class PrinterGenericService : IPrinterGenericService
    {
        private readonly IPrinterService _printerService;
        private readonly IPrinterConfigService _printerConfigService;
        private readonly ISnmpService _snmpService;

        public PrinterGenericService(IPrinterService printerService, IPrinterConfigService printerConfigService, ISnmpService snmpService)
        {
            _printerService = printerService;
            _printerConfigService = printerConfigService;
            _snmpService = snmpService;
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing is stored for the type, and the result
        /// is ordered by creation date.
        /// </summary>
        public async Task<List<PrinterDto>?> GetSavedPrintersAsync(string databasePath, string type)
        {
            var mappedPrinters = new List<PrinterDto>();
            var printers = await _printerService.GetPrintersByTypeAsync(databasePath, type);

            if (printers != null)
            {
                foreach (var prt in printers.OrderBy(p => p.CreateDate))
                {
                    PrinterConfigDto? printerConfigDto = null;

                    // Configurations are looked up only for the "Backup" type, so printers of any
                    // other type always get IsConfigSaved false.
                    if (type == "Backup")
                    {
                        if (prt.Printer?.PrinterInfo?.SerialNumber != null)
                        {
                            printerConfigDto = await _printerConfigService.GetPrinterConfigsBySerialNumberAsync(databasePath, prt.Printer.PrinterInfo.SerialNumber);
                        }
                    }

                    // The flag saved in the list is replaced on every read. Example: a Backup
                    // printer with serial S1 and a stored config for S1 gets true.
                    prt.IsConfigSaved = printerConfigDto != null;

                    mappedPrinters.Add(prt);
                }
            }

            return mappedPrinters;
        }

        /// <summary>
        /// Returns null when IsRalvirixPrinter rejects the address; otherwise it builds a new,
        /// unsaved PrinterDto stamped with local time.
        /// </summary>
        public PrinterDto? CheckAndGetPrinter(string databasePath, string ip)
        {
            PrinterDto? printer = null;
            PrinterConfigDto? printerConfigDto = null;

            if (_snmpService.IsRalvirixPrinter(ip, 500, out _))
            {
                var printerInfo = _snmpService.GetPrinterInfo(ip);
                if (printerInfo?.SerialNumber != null)
                {
                    // This method is synchronous, so it blocks on the async configuration lookup.
                    printerConfigDto = _printerConfigService.GetPrinterConfigsBySerialNumberAsync(databasePath, printerInfo.SerialNumber).GetAwaiter().GetResult();
                }

                printer = new PrinterDto
                {
                    CreateDate = DateTime.Now,
                    IsConfigSaved = printerConfigDto != null,
                    Printer = new Printer
                    {
                        IpAdress = ip,
                        PrinterInfo = printerInfo,
                    },
                };

                return printer;
            }

            return printer;
        }

        /// <summary>
        /// Searches a list the caller already holds; a null list gives null, and the first
        /// serial-number match wins.
        /// </summary>
        public PrinterDto? GetPrinter(string serialNumber, List<PrinterDto>? printers)
        {
            PrinterDto? printer = null;
            if(printers != null)
            {
                printer = printers.FirstOrDefault(x => x.Printer?.PrinterInfo?.SerialNumber == serialNumber);
            }

            return printer;
        }

        public async Task<PrinterDto?> GetPrinterAsync(string databasePath, string serialNumber, string type)
        {
            PrinterDto? printer = null;
            var printers = await _printerService.GetPrintersByTypeAsync(databasePath, type);

            if (printers != null)
            {
                printer = printers.FirstOrDefault(x => x.Printer?.PrinterInfo?.SerialNumber == serialNumber);
            }

            return printer;
        }

        /// <summary>
        /// Returns true only when a stored list for the type exists, holds a printer with the same
        /// serial number, and the save gives a non-null result.
        /// </summary>
        public async Task<bool> UpdatePrinterAsync(string databasePath, PrinterDto printer, string type)
        {
            var printers = await _printerService.GetPrintersByTypeAsync(databasePath, type);

            if (printers != null)
            {
                // A null incoming serial number matches the first stored printer whose serial
                // number is also null.
                var printerExisting = printers.FirstOrDefault(x => x.Printer?.PrinterInfo?.SerialNumber == printer.Printer?.PrinterInfo?.SerialNumber);

                if (printerExisting != null)
                {
                    printers.Remove(printerExisting);
                    // The replacement is appended and the list is then re-sorted by creation date,
                    // so its position follows its CreateDate.
                    printers.Add(printer);
                    return await _printerService.UpdatePrinterAsync(databasePath, printers.OrderBy(p => p.CreateDate).ToList(), type) != null;
                }

                return false;
            }

            return false;
        }

        public async Task<int?> CreatePrinterConfigAsync(string databasePath, PrinterConfigDto printerConfigDto)
        {
            // Any existing record for the serial number is deleted first, so a create replaces
            // rather than adds; the delete's result is not checked.
            var printerConfig = await _printerConfigService.GetPrinterConfigsBySerialNumberAsync(databasePath, printerConfigDto.SerialNumber);

            if (printerConfig != null)
            {
                await _printerConfigService.DeletePrinterConfigsAsync(databasePath, printerConfig);
            }

            return await _printerConfigService.CreatePrinterConfigsAsync(databasePath, printerConfigDto);
        }
    }
}
