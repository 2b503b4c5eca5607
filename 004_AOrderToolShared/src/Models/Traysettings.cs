/*
 * Describes up to six paper trays, each a nullable Tray holding an existence flag, an optional
 * numeric id and two settings that are both tagged boolean and selected by default.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class TrayConfiguration
{
    public Tray? Tray1 { get; set; }
    public Tray? Tray2 { get; set; }
    public Tray? Tray3 { get; set; }
    public Tray? Tray4 { get; set; }
    public Tray? TrayLarge { get; set; }
    public Tray? TrayHandFeed { get; set; }
}

/// <summary>
/// Every Tray built with defaults carries the same two field names, so only TrayId and the property
/// holding it tell trays apart.
/// </summary>
public class Tray
{
    public bool TrayExists { get; set; }
    public int? TrayId { get; set; }
    public AutomaticallySelectPaperTray? AutomaticallySelectPaperTray { get; set; }
    public ApplyDuplex? ApplyDuplex { get; set; }
}

public class AutomaticallySelectPaperTray
{
    public string HtmlName { get; set; } = "local_abIsAutoTraySelection";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}

public class ApplyDuplex
{
    public string HtmlName { get; set; } = "local_aszDuplexPrintType"; 
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}
