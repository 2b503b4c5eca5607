/*
 * Describes proxy settings: the use-proxy flag, address, port and username are field objects with
 * a default field name, a string value, a type tag and a selection flag, while Password is a bare
 * string that starts empty.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class ProxySettings
{
    public UseProxyServer? UseProxyServer { get; set; }
    public ProxyAddress? ProxyAddress { get; set; }
    public PortNumber? PortNumber { get; set; }
    public Username? Username { get; set; }
    /// <summary>
    /// Unlike the other members, the password has no field name or IsSelected flag, so it cannot be
    /// deselected on its own.
    /// </summary>
    public string Password { get; set; } = string.Empty;
}

public class UseProxyServer
{
    public string HtmlName { get; set; } = "enableProxy";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}

public class ProxyAddress
{
    public string HtmlName { get; set; } = "address";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class PortNumber
{
    public string HtmlName { get; set; } = "portNo";
    public string? Value { get; set; }
    /// <summary>
    /// The port is tagged as integer, yet its Value is stored as a string like every other setting.
    /// </summary>
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsInteger;
    public bool IsSelected { get; set; } = true;
}

public class Username
{
    public string HtmlName { get; set; } = "userName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}
