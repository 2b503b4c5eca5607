/*
 * Checks SNMP printer detection and info reading against three targets: the printer agent at
 * TestHelpers.PrinterIp, a device of another maker at OtherMakerIp, and an address with no agent.
 * Detection, the subnet search and the config-aware lookup all go through the same SnmpService
 * field. The last test saves and then deletes a config in the test database, so the lookup goes
 * from unsaved to saved.
 */
using A_OrderTool.Domain.Services;
using A_OrderTool.Printers.Services;
using A_OrderTool.Shared.DtoModels;
using Xunit;

namespace A_OrderTool.Tests;

/// <summary>
/// Runs against the stand-in printer (snmpd with stubs/printer/snmpd.conf) that tests/run.sh
/// starts inside its own network namespace.
/// </summary>
public class SnmpTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own SnmpService.
    /// </summary>
    private readonly SnmpService snmp = new();

    [Fact]
    public void PrinterIsRecognisedAndItsInfoRead()
    {
        // The error text is passed as the assertion message, so a failure shows why detection
        // refused the device.
        Assert.True(snmp.IsRalvirixPrinter(TestHelpers.PrinterIp, 1000, out var error), error);
        var info = snmp.GetPrinterInfo(TestHelpers.PrinterIp);
        Assert.Equal(("RVX3000-0001", "Ralvirix IM C3000", "Floor 2, copy room"), (info.SerialNumber, info.ModelName, info.Location));
    }

    [Fact]
    public void OtherDevicesAreNoPrinters()
    {
        Assert.False(snmp.IsRalvirixPrinter(TestHelpers.OtherMakerIp, 1000, out var otherMaker));
        Assert.Contains("no Ralvirix printer", otherMaker);

        var noAgent = TestHelpers.PrinterIp[..TestHelpers.PrinterIp.LastIndexOf('.')] + ".200";
        // The short 300 ms timeout keeps the unanswered probes quick, and an unanswered probe
        // reports "No SNMP answer".
        Assert.False(snmp.IsRalvirixPrinter(noAgent, 300, out var timeout));
        Assert.Contains("No SNMP answer", timeout);
        Assert.Null(new PrinterFindService(snmp).FindPrinter(noAgent, 300, out _));
        // GetPrinterInfo still returns an object when nothing answers; only its fields are null.
        Assert.Null(snmp.GetPrinterInfo(noAgent).SerialNumber);
    }

    [Fact]
    public async Task SearchFindsThePrinterOnTheLocalNetwork()
    {
        var finder = new PrinterFindService(snmp);
        // Only the printer's address is expected, so the search also drops the device of the other
        // maker.
        Assert.Equal([TestHelpers.PrinterIp], await finder.SearchIpAddresses(CancellationToken.None));
        Assert.Equal("RVX3000-0001", finder.FindPrinter(TestHelpers.PrinterIp, 1000, out _).PrinterInfo!.SerialNumber);
    }

    [Fact]
    public async Task CheckAndGetPrinterMarksAPrinterWhoseConfigIsSaved()
    {
        var configs = new PrinterConfigService();
        var generic = new PrinterGenericService(new PrinterService(), configs, snmp);
        // No config exists for this serial yet, so the printer comes back unmarked.
        Assert.False(generic.CheckAndGetPrinter(TestHelpers.DatabasePath, TestHelpers.PrinterIp)!.IsConfigSaved);

        await configs.CreatePrinterConfigsAsync(TestHelpers.DatabasePath, new PrinterConfigDto { SerialNumber = "RVX3000-0001", PrinterConfiguration = new() });
        var printer = generic.CheckAndGetPrinter(TestHelpers.DatabasePath, TestHelpers.PrinterIp);
        Assert.Equal((true, TestHelpers.PrinterIp, "RVX3000-0001"), (printer!.IsConfigSaved, printer.Printer.IpAdress, printer.Printer.PrinterInfo!.SerialNumber));
        // Removing the config again keeps the first assertion true on later runs against the same
        // database.
        await configs.DeletePrinterConfigsAsync(TestHelpers.DatabasePath, (await configs.GetPrinterConfigsBySerialNumberAsync(TestHelpers.DatabasePath, "RVX3000-0001"))!);

        // A device that fails the maker check yields null instead of an unmarked printer.
        Assert.Null(generic.CheckAndGetPrinter(TestHelpers.DatabasePath, TestHelpers.OtherMakerIp));
    }
}
