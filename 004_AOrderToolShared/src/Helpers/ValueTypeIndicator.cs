namespace A_OrderTool.Shared.Helpers;

/// <summary>
/// How a setting's Value text is to be read.
/// </summary>
public enum ValueTypeIndicator
{
    String,
    IsBoolean,
    IsInteger
}
