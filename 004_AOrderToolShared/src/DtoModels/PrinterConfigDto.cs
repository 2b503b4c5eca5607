/*
 * Pairs a nullable settings object with an id, serial number, name and optional creation date for
 * one stored printer configuration.
 */
using A_OrderTool.Domain.Models;

namespace A_OrderTool.Shared.DtoModels;

public class PrinterConfigDto
{
    public int Id { get; set; }
    public string? SerialNumber { get; set; }
    public string? Name { get; set; }
    public DateTime? CreateDate { get; set; }
    public PrinterConfiguration? PrinterConfiguration { get; set; }
}
