/*
 * Groups the printer's settings sections into one object; every section is nullable, so any subset
 * can be present and absent ones stay null.
 */
using A_OrderTool.Shared.Models;

namespace A_OrderTool.Domain.Models;

public class PrinterConfiguration
{
    public Printer? Printer { get; set; }
    public NetworkSettings? NetworkSetting { get; set; }
    public ProxySettings? ProxySettings { get; set; }
    public AddressBook? AddressBook { get; set; }
    public SmtpSettings? SmtpSettings { get; set; }
    public FolderData? FolderData { get; set; }
    public TrayConfiguration? TrayConfiguration { get; set; }
}
