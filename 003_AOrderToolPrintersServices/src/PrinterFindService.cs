/*
 * Scans the local IPv4 networks for printers over SNMP and builds a Printer for a single address.
 * SearchIpAddresses expands every active non-loopback IPv4 address into hosts 1 to 254 of its /24
 * and splits that list into at most 64 groups. Each group is probed in sequence on its own
 * long-running task through ISnmpService.IsRalvirixPrinter with a 500 ms timeout. Hits are
 * collected in a concurrent bag and returned in scan order. FindPrinter runs the same check for
 * one address and, on success, makes a second request for the printer's details.
 */
using A_OrderTool.Printers.Services.Interfaces;
using A_OrderTool.Shared.Models;
using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace A_OrderTool.Printers.Services
{
    /// <summary>
    /// Finds the Ralvirix printers in the /24 networks of this computer's IPv4 addresses.
    /// </summary>
    public class PrinterFindService : IPrinterFindService
    {
        private const int SearchTimeoutMilliseconds = 500;
        private readonly ISnmpService _snmpService;

        public PrinterFindService(ISnmpService snmpService)
        {
            _snmpService = snmpService;
        }

        /// <summary>
        /// Returns null when the check fails, with error holding the reason the check gave.
        /// Otherwise error is empty and the details come from a separate GetPrinterInfo request,
        /// whose values can still be null if that request gets no answer.
        /// </summary>
        public Printer FindPrinter(string ip, int timeoutMilliseconds, out string error)
        {
            if (!_snmpService.IsRalvirixPrinter(ip, timeoutMilliseconds, out error))
            {
                return null;
            }

            return new Printer
            {
                IpAdress = ip,
                PrinterInfo = _snmpService.GetPrinterInfo(ip),
            };
        }

        public async Task<List<string>> SearchIpAddresses(CancellationToken ct)
        {
            var hosts = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .SelectMany(a => Enumerable.Range(1, 254).Select(host =>
                {
                    var bytes = a.Address.GetAddressBytes();
                    bytes[3] = (byte)host;
                    return new IPAddress(bytes).ToString();
                }))
                .Distinct()
                .ToList();

            // The checks block while they wait for an answer, so each group of addresses gets a
            // thread of its own.
            var found = new ConcurrentBag<string>();
            // With one interface there are 254 addresses, so the chunk size is (254 + 63) / 64 =
            // 4, giving 64 groups (63 of four and one of two). A group whose four addresses all
            // stay silent takes about 2 s. Math.Max keeps the size at 1 for an empty list, because
            // Chunk rejects 0; an empty list makes no groups, and WhenAll completes at once.
            var groups = hosts.Chunk(Math.Max(1, (hosts.Count + 63) / 64)).Select(group => Task.Factory.StartNew(() =>
            {
                // The token is checked only between addresses, so a probe in progress runs to its
                // timeout. Because the token is not passed to StartNew, cancelling raises no
                // exception and the method returns what was found so far.
                foreach (var ip in group.TakeWhile(_ => !ct.IsCancellationRequested))
                {
                    if (_snmpService.IsRalvirixPrinter(ip, SearchTimeoutMilliseconds, out _))
                    {
                        found.Add(ip);
                    }
                }
            }, TaskCreationOptions.LongRunning));
            await Task.WhenAll(groups);

            // The bag's order depends on thread timing. Sorting by position in hosts restores the
            // scan order, for example .5 before .40.
            return found.OrderBy(ip => hosts.IndexOf(ip)).ToList();
        }
    }
}
