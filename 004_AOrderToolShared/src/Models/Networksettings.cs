/*
 * Describes the printer's network settings as one nullable object per setting. Every setting class
 * has the same shape: a default field-name string in HtmlName, a Value kept as a string, a
 * ValueTypeIndicator tag and an IsSelected flag that starts true. Type is preset to IsBoolean or
 * IsInteger on some classes and otherwise left at the enum's default value, while Value stays a
 * string in every case.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class NetworkSettings
{
    /// <summary>
    /// Each property is null until assigned, so a missing setting shows up as null rather than as
    /// an object with an empty Value.
    /// </summary>
    public Hostname? Hostname { get; set; }
    public Dhcp? Dhcp { get; set; }
    public DomainNameDhcp? DomainNameDhcp { get; set; }
    public DomainName? DomainName { get; set; }
    public Ipv4Address? Ipv4Address { get; set; }
    public SubnetMask? SubnetMask { get; set; }
    public DefaultGateway? DefaultGateway { get; set; }
    public DnsServerDhcp? DnsServerDhcp { get; set; }
    /// <summary>
    /// The three DNS server slots share one class, so they all default to the same field name
    /// "dnsServers"; only the property holding each one tells them apart.
    /// </summary>
    public DnsServer? DnsServer1 { get; set; }
    public DnsServer? DnsServer2 { get; set; }
    public DnsServer? DnsServer3 { get; set; }
}

public class Hostname
{
    public string HtmlName { get; set; } = "hostName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    /// <summary>
    /// IsSelected starts true, so a new instance counts as selected until a caller clears it.
    /// </summary>
    public bool IsSelected { get; set; } = true;
}

public class Dhcp
{
    public string HtmlName { get; set; } = "dhcpAvailable";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}

public class DomainNameDhcp
{
    public string HtmlName { get; set; } = "dhcpDomainNameSelect";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsInteger;
    public bool IsSelected { get; set; } = true;
}

public class DomainName
{
    public string HtmlName { get; set; } = "nvDomainName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class Ipv4Address
{
    public string HtmlName { get; set; } = "nvIpAddress";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class SubnetMask
{
    public string HtmlName { get; set; } = "nvSubnetMask";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class DefaultGateway
{
    public string HtmlName { get; set; } = "nvDefaultGateway";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class DnsServerDhcp
{
    public string HtmlName { get; set; } = "dhcpDnsServerSelect";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsInteger;
    public bool IsSelected { get; set; } = true;
}

public class DnsServer
{
    public string HtmlName { get; set; } = "dnsServers";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}
