/*
 * FTP username field: a preset field name, a string value, a type tag left at the enum's default,
 * and selected by default.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class FtpUsername
{
    public string HtmlName { get; set; } = "ftpUserName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}
