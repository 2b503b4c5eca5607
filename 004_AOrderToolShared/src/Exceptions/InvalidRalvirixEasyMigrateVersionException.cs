/*
 * Exception whose message embeds the given version string, so "1.2" gives "Ralvirix Easy Migrate
 * Version: 1.2 is invalid".
 */
namespace A_OrderTool.Shared.Exceptions;

public class InvalidRalvirixEasyMigrateVersionException : Exception
{
    public InvalidRalvirixEasyMigrateVersionException(string currentVersion) : 
        base($"Ralvirix Easy Migrate Version: {currentVersion} is invalid")
    {
    }
}
