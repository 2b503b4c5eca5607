/*
 * Describes SMTP mail settings as nullable field objects, each with a default field name, a string
 * Value, a ValueTypeIndicator tag and an IsSelected flag that starts true. The authentication
 * password is the exception: a bare string that starts empty and has no field name or selection
 * flag. Boolean tags are preset on the sender auto-assign and SMTP auth classes, integer tags on
 * SSL use and authentication encryption, and the rest keep the enum's default.
 */
using A_OrderTool.Shared.Helpers;

namespace A_OrderTool.Shared.Models;

public class SmtpSettings
{
    public AdministratorEmailAddress? AdministratorEmailAddress { get; set; }
    public AutoSpecifySenderName? AutoSpecifySenderName { get; set; }
    public SmtpServerName? SmtpServerName { get; set; }
    public SmtpPortNumber? SmtpPortNumber { get; set; }
    public UseSsl? UseSsl { get; set; }
    public SmtpVerification? SmtpVerification { get; set; }
    public EmailAddressSmtpVerification? EmailAddressSmtpVerification { get; set; }
    public SmtpAuthenticationUsername? SmtpAuthenticationUsername { get; set; }
    /// <summary>
    /// Sits between the username and the encryption setting but is a plain string, so no IsSelected
    /// choice covers it.
    /// </summary>
    public string Password { get; set; } = string.Empty;
    public SmtpAuthenticationEncryption? SmtpAuthenticationEncryption { get; set; }
}

public class AdministratorEmailAddress
{
    public string HtmlName { get; set; } = "adminMailAddress";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class AutoSpecifySenderName
{
    public string HtmlName { get; set; } = "senderAutoAssign";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}

public class SmtpServerName
{
    public string HtmlName { get; set; } = "smtpServerName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class SmtpPortNumber
{
    /// <summary>
    /// The SMTP port keeps the enum's default type, unlike the proxy port, which is preset to
    /// integer.
    /// </summary>
    public string HtmlName { get; set; } = "smtpSendPort";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class UseSsl
{
    public string HtmlName { get; set; } = "smtpOverSSL";
    public string? Value { get; set; }
    /// <summary>
    /// SSL use is tagged integer rather than boolean, unlike SmtpVerification below.
    /// </summary>
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsInteger;
    public bool IsSelected { get; set; } = true;
}

public class SmtpVerification
{
    public string HtmlName { get; set; } = "smtpAuth";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsBoolean;
    public bool IsSelected { get; set; } = true;
}

public class EmailAddressSmtpVerification
{
    public string HtmlName { get; set; } = "smtpAuthMailAddress";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class SmtpAuthenticationUsername
{
    public string HtmlName { get; set; } = "smtpUserName";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; }
    public bool IsSelected { get; set; } = true;
}

public class SmtpAuthenticationEncryption
{
    public string HtmlName { get; set; } = "smtpAuthType";
    public string? Value { get; set; }
    public ValueTypeIndicator Type { get; set; } = ValueTypeIndicator.IsInteger;
    public bool IsSelected { get; set; } = true;
}
