/*
 * Printer details: serial number, model name and location, each a nullable string.
 */
namespace A_OrderTool.Shared.Models;

public class PrinterInfo
{
    public string? SerialNumber { get; set; }
    public string? ModelName { get; set; }
    public string? Location { get; set; }
}
