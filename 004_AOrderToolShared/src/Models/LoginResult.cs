/*
 * Result of a login: whether SSL is used, a prefix address, a Wimsideid string and an Authenticate
 * flag.
 */
namespace A_OrderTool.Shared.Models;

public class LoginResult
{
    public bool UseSsl { get; set; }
    public string? PrefixAdress { get; set; }
    public string? Wimsideid { get; set; }
    public bool Authenticate { get; set; }
}
