/*
 * Address book file reference; Filename starts empty, FilePath may be null, and it is selected by
 * default.
 */
namespace A_OrderTool.Shared.Models;

public class AddressBook
{
    public string Filename { get; set; } = string.Empty;
    public string? FilePath { get; set; }

    public bool IsSelected { get; set; } = true;
}
