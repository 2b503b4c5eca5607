/*
 * Holds SMB and FTP folder credentials: passwords are plain strings that start empty, while the
 * usernames are nullable field objects.
 */
namespace A_OrderTool.Shared.Models;

public class FolderData
{
    public string PasswordSmb { get; set; } = string.Empty;
    public string PasswordFtp { get; set; } = string.Empty;

    public SmbUsername? SmbUsername { get; set; }
    public FtpUsername? FtpUsername { get; set; }
}
