/*
 * Static data access for Printers rows, in the same pattern as PrinterConfigsManager. Each method
 * awaits Init, which opens a connection for the whole class to the same database file and creates
 * the Printers table on first use. Rows are found by Type or read in full, then inserted or
 * updated by Id, or deleted.
 */
using A_OrderTool.Dal.DbModels;
using SQLite;

namespace A_OrderTool.Dal.Managers
{
    public class PrintersManager
    {
        /// <summary>
        /// This is separate from the connection in PrinterConfigsManager, although both open the
        /// same file.
        /// </summary>
        static SQLiteAsyncConnection Database;

        public static async Task Init(string databasePath)
        {
            try
            {
                // After the first successful open, later calls never use their path argument.
                if (Database is not null)
                    return;

                if (!string.IsNullOrEmpty(databasePath))
                {
                    Database = new SQLiteAsyncConnection(Path.Combine(databasePath, Helpers.DbConstants.DatabaseFileName), Helpers.DbConstants.Flags);
                    await Database.CreateTableAsync<Printers>();
                }
                else
                {
                    throw new ApplicationException("Tool Path is not obtained!");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is logged to the console and rethrown unchanged.
                throw;
            }
        }

        public static async Task<Printers> GetPrintersByTypeAsync(string databasePath, string type)
        {
            await Init(databasePath);
            // Returns null when no row has this Type; if several match, only one is returned.
            return await Database.Table<Printers>().Where(f => f.Type == type).FirstOrDefaultAsync();
        }

        public static async Task<List<Printers>> GetAllAsync(string databasePath)
        {
            await Init(databasePath);
            return await Database.Table<Printers>().ToListAsync();
        }

        public static async Task<int> SavePrintersAsync(string databasePath, Printers printers)
        {
            await Init(databasePath);

            // An Id of 0 inserts and gets a new key, and any other Id updates by key; the affected
            // row count is returned.
            if (printers.Id != 0)
            {
                return await Database.UpdateAsync(printers);
            }
            else
            {
                return await Database.InsertAsync(printers);
            }
        }

        public static async Task<int> DeletePrintersAsync(string databasePath, int id)
        {
            await Init(databasePath);
            // Returns 0 when no row matches.
            return await Database.Table<Printers>().DeleteAsync(f => f.Id == id);
        }

    }
}
