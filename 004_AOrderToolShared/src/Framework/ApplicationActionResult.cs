/*
 * Outcome of an action: a success flag and an error message that starts empty.
 */
namespace A_OrderTool.Shared.Framework;

public class ApplicationActionResult
{
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = string.Empty;
}
