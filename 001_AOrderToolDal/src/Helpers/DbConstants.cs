/*
 * Both managers use this database file name and these open flags; the Create flag makes the file
 * if it is missing.
 */
using SQLite;

namespace A_OrderTool.Dal.Helpers;

public static class DbConstants{
    public const string DatabaseFileName = "A-OrderTool.db3";
    public const SQLiteOpenFlags Flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache;
}
