/*
 * Printer reference made of a nullable IP address string and optional printer details.
 */
namespace A_OrderTool.Shared.Models;

public class Printer
{
    public string? IpAdress { get; set; }
    public PrinterInfo? PrinterInfo { get; set; }
}
