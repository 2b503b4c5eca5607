/*
 * A SQLite table row for one named printer configuration, keyed by an auto-increment Id, with the
 * configuration stored as JSON text.
 */
using A_OrderTool.Dal.Interfaces;
using SQLite;

namespace A_OrderTool.Dal.DbModels;

public record PrinterConfigs
{
    /// <summary>
    /// An Id of 0 marks an unsaved row, and saving it lets SQLite assign the key.
    /// </summary>
    [PrimaryKey,AutoIncrement]
    public int Id { get; set; }

    public string? SerialNumber { get; set; }
    public string? Name { get; set; }
    public DateTime? CreateDate { get; set; }
    public string? PrinterConfigAsJson { get; set; }
}
