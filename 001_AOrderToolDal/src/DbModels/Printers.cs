/*
 * A SQLite table row that holds a printer list as JSON text and is found by its Type.
 */
using A_OrderTool.Dal.Interfaces;
using SQLite;

namespace A_OrderTool.Dal.DbModels;

public record Printers
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string? Type { get; set; }
    public string? PrinterListAsJson { get; set; }
}
