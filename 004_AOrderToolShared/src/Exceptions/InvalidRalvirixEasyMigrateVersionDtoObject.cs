/*
 * Exception for an invalid version DTO; its message is the same fixed text whatever object is
 * passed.
 */
using A_OrderTool.Shared.DtoModels;

namespace A_OrderTool.Shared.Exceptions;

public class InvalidRalvirixEasyMigrateVersionDtoObject : Exception
{
    public InvalidRalvirixEasyMigrateVersionDtoObject(VersionDto versionDto) : 
        base("Invalid Version Object versionDto")
    {
    }
}
