/*
 * Covers the database-backed storage. Printer lists are stored under a type string, printer
 * configurations are stored by serial number, and a combining service joins the two. That service
 * is rebuilt on each access from the shared printer and config services plus a new SnmpService.
 * All tests write to one database file, so most of them clear printers first or delete what they
 * created before finishing.
 */
using A_OrderTool.Domain.Models;
using A_OrderTool.Domain.Services;
using A_OrderTool.Printers.Services;
using A_OrderTool.Shared.DtoModels;
using A_OrderTool.Shared.Models;
using Xunit;

namespace A_OrderTool.Tests;

public class StorageTests
{
    private static readonly string Db = TestHelpers.DatabasePath;
    private readonly PrinterService printerService = new();
    private readonly PrinterConfigService configService = new();
    /// <summary>
    /// A new instance is made on every access; any state shared between calls lives only in the
    /// database.
    /// </summary>
    private PrinterGenericService GenericService => new(printerService, configService, new SnmpService());

    /// <summary>
    /// minutesAgo backdates CreateDate so ordering can be checked; a value of 5 gives an older
    /// entry than 3.
    /// </summary>
    private static PrinterDto Printer(string serial, int minutesAgo = 0) => new()
    {
        CreateDate = DateTime.Now.AddMinutes(-minutesAgo),
        Printer = new Printer { IpAdress = "printer.test", PrinterInfo = new PrinterInfo { SerialNumber = serial, ModelName = "M", Location = "L" } },
    };

    /// <summary>
    /// The name is copied into the hostname, so the serialized configuration can be searched for it
    /// after a round trip.
    /// </summary>
    private static PrinterConfigDto Config(string serial, string name) => new()
    {
        SerialNumber = serial,
        Name = name,
        CreateDate = DateTime.Now,
        PrinterConfiguration = new PrinterConfiguration { NetworkSetting = new NetworkSettings { Hostname = new Hostname { Value = name } } },
    };

    [Fact]
    public async Task PrinterListsAreStoredReplacedAndDeletedPerType()
    {
        await printerService.CreatePrinterAsync(Db, [Printer("A1")], "ListA");
        // Each type is stored separately, so this second list must leave ListA untouched.
        await printerService.CreatePrinterAsync(Db, [Printer("B1")], "ListB");

        Assert.Equal("A1", (await printerService.GetPrintersByTypeAsync(Db, "ListA"))!.Single().Printer.PrinterInfo!.SerialNumber);

        // Updating replaces the whole list for the type: A1 is gone, and A2 and A3 come back in
        // that order.
        await printerService.UpdatePrinterAsync(Db, [Printer("A2"), Printer("A3")], "ListA");
        Assert.Equal(["A2", "A3"], (await printerService.GetPrintersByTypeAsync(Db, "ListA"))!.Select(p => p.Printer.PrinterInfo!.SerialNumber));
        // An unknown type returns null instead of creating a new list.
        Assert.Null(await printerService.UpdatePrinterAsync(Db, [Printer("X")], "NoSuchType"));

        await printerService.DeletePrintersAsync(Db, "ListA");
        // A deleted type reads back as null, not as an empty list.
        Assert.Null(await printerService.GetPrintersByTypeAsync(Db, "ListA"));
        Assert.NotNull(await printerService.GetPrintersByTypeAsync(Db, "ListB"));

        await printerService.DeleteAllPrintersAsync(Db);
        Assert.Null(await printerService.GetPrintersByTypeAsync(Db, "ListB"));
    }

    [Fact]
    public async Task PrinterConfigIsStoredAsBase64JsonAndReadUpdatedDeleted()
    {
        await configService.CreatePrinterConfigsAsync(Db, Config("C1", "first"));

        var stored = await configService.GetPrinterConfigsBySerialNumberAsync(Db, "C1");
        Assert.Equal("first", stored!.PrinterConfiguration!.NetworkSetting!.Hostname!.Value);
        // Reads the raw row through the manager to show the stored column is Base64 of UTF-8 JSON
        // that contains the hostname.
        var raw = await A_OrderTool.Dal.Managers.PrinterConfigsManager.GetPrinterConfigsByIdAsync(Db, stored.Id);
        Assert.Contains("\"first\"", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(raw.PrinterConfigAsJson!)));

        stored.Name = "renamed";
        stored.PrinterConfiguration.NetworkSetting.Hostname.Value = "second";
        await configService.UpdatePrinterConfigsAsync(Db, stored);
        var updated = await configService.GetPrinterConfigsBySerialNumberAsync(Db, "C1");
        Assert.Equal(("renamed", "second"), (updated!.Name, updated.PrinterConfiguration!.NetworkSetting!.Hostname!.Value));
        // An Id with no matching row returns null.
        Assert.Null(await configService.UpdatePrinterConfigsAsync(Db, new PrinterConfigDto { Id = 99999 }));

        await configService.DeletePrinterConfigsAsync(Db, updated);
        Assert.Null(await configService.GetPrinterConfigsBySerialNumberAsync(Db, "C1"));
        // A null config throws instead of writing a row.
        await Assert.ThrowsAsync<ArgumentNullException>(() => configService.CreatePrinterConfigsAsync(Db, null!));
    }

    [Fact]
    public async Task SavedBackupPrintersAreOrderedAndMarkedWhenTheirConfigIsSaved()
    {
        // Clears printers left over from other tests so only these lists are read.
        await printerService.DeleteAllPrintersAsync(Db);
        await configService.CreatePrinterConfigsAsync(Db, Config("G-saved", "cfg"));
        // The entry with a null serial is kept in the list and is never marked as saved.
        await printerService.CreatePrinterAsync(Db, [Printer("G-new", 1), Printer("G-saved", 5), Printer(null!, 3)], "Backup");
        await printerService.CreatePrinterAsync(Db, [Printer("G-saved")], "Restore");

        var backup = await GenericService.GetSavedPrintersAsync(Db, "Backup");
        // The expected order is G-saved (5 min), null (3 min), G-new (1 min), so the oldest
        // CreateDate comes first; only G-saved has a config.
        Assert.Equal([("G-saved", true), (null, false), ("G-new", false)], backup!.Select(p => (p.Printer.PrinterInfo!.SerialNumber, p.IsConfigSaved)));
        // The same serial in the Restore list is not marked, so the mark depends on the list type
        // as well as on the saved config.
        Assert.False((await GenericService.GetSavedPrintersAsync(Db, "Restore"))!.Single().IsConfigSaved);
        await printerService.DeleteAllPrintersAsync(Db);
    }

    [Fact]
    public async Task PrintersAreFoundAndUpdatedBySerialNumber()
    {
        await printerService.DeleteAllPrintersAsync(Db);
        var list = new List<PrinterDto> { Printer("U1", 3), Printer("U2", 2) };
        await printerService.CreatePrinterAsync(Db, list, "Backup");

        // GetPrinter searches the given list by serial and returns that same instance; a null list
        // returns null.
        Assert.Same(list[1], GenericService.GetPrinter("U2", list));
        Assert.Null(GenericService.GetPrinter("U2", null));
        Assert.Equal("U1", (await GenericService.GetPrinterAsync(Db, "U1", "Backup"))!.Printer.PrinterInfo!.SerialNumber);

        var changed = Printer("U1", 3);
        changed.IsSelected = true;
        // The entry is matched by serial within the stored list and only that entry is replaced,
        // so U2 keeps IsSelected false.
        Assert.True(await GenericService.UpdatePrinterAsync(Db, changed, "Backup"));
        var stored = await printerService.GetPrintersByTypeAsync(Db, "Backup");
        Assert.Equal([("U1", true), ("U2", false)], stored!.Select(p => (p.Printer.PrinterInfo!.SerialNumber, p.IsSelected)));
        // An unknown type returns false.
        Assert.False(await GenericService.UpdatePrinterAsync(Db, changed, "NoSuchType"));
        await printerService.DeleteAllPrintersAsync(Db);
    }

    [Fact]
    public async Task CreatePrinterConfigReplacesTheEarlierConfigOfThatSerialNumber()
    {
        await GenericService.CreatePrinterConfigAsync(Db, Config("R1", "old"));
        // A second create for the same serial replaces the first config, so the lookup returns
        // "new".
        await GenericService.CreatePrinterConfigAsync(Db, Config("R1", "new"));

        var stored = await configService.GetPrinterConfigsBySerialNumberAsync(Db, "R1");
        Assert.Equal("new", stored!.Name);
        await configService.DeletePrinterConfigsAsync(Db, stored);
        Assert.Null(await configService.GetPrinterConfigsBySerialNumberAsync(Db, "R1"));
    }
}
