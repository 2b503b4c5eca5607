/*
 * SMB username field with a preset default field name, a string value, a type tag and a selection
 * flag starting true.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class SmbUsername
{
    public string HtmlName { get; set; } = "smbUserName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}
