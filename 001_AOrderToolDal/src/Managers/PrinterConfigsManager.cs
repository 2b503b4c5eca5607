/*
 * Static data access for PrinterConfigs rows. Each public method first awaits Init, which on first
 * use opens one connection for the whole class and creates the table if it does not exist; later
 * calls reuse that connection. Lookups return the first match or null. Saving inserts or updates
 * by Id, and deleting removes rows by Id.
 */
using A_OrderTool.Dal.DbModels;
using SQLite;
using System.Linq.Expressions;

namespace A_OrderTool.Dal.Managers
{
    public class PrinterConfigsManager
    {
        /// <summary>
        /// This stays null until Init succeeds, and after that the databasePath given to any method
        /// is ignored.
        /// </summary>
        static SQLiteAsyncConnection Database;

        public static async Task Init(string databasePath)
        {
            try
            {
                // Once the connection is open, later calls return here at once, even with an empty
                // or different path.
                if (Database is not null)
                    return;

                if (!string.IsNullOrEmpty(databasePath))
                {
                    Database = new SQLiteAsyncConnection(Path.Combine(databasePath, Helpers.DbConstants.DatabaseFileName), Helpers.DbConstants.Flags);
                    await Database.CreateTableAsync<PrinterConfigs>();
                }
                else
                {
                    // A null or empty path never opens the connection, so every method fails here
                    // until a valid path is passed.
                    throw new ApplicationException("Tool Path is not obtained!");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is written to the console and then rethrown, so callers still see
                // the failure.
                throw;
            }
        }

        public static async Task<PrinterConfigs> GetPrinterConfigsByIdAsync(string databasePath, int id)
        {
            await Init(databasePath);
            return await Database.Table<PrinterConfigs>().Where(f => f.Id == id).FirstOrDefaultAsync();
        }

        public static async Task<PrinterConfigs> GetPrinterConfigsBySerialNumberAsync(string databasePath, string serialNumber)
        {
            await Init(databasePath);
            // If several rows share the serial number, only one of them is returned; no match
            // gives null.
            return await Database.Table<PrinterConfigs>().Where(f => f.SerialNumber == serialNumber).FirstOrDefaultAsync();
        }

        public static async Task<int> SavePrinterConfigsAsync(string databasePath, PrinterConfigs printerConfigs)
        {
            await Init(databasePath);

            // An Id of 0 is inserted and gets a new key from SQLite, while any other Id updates
            // the row with that key; both return the affected row count.
            if (printerConfigs.Id != 0)
            {
                return await Database.UpdateAsync(printerConfigs);
            }
            else
            {
                return await Database.InsertAsync(printerConfigs);
            }
        }

        public static async Task<int> DeletePrinterConfigsAsync(string databasePath, int id)
        {
            await Init(databasePath);
            // Returns how many rows were removed, which is 0 when no row has that Id.
            return await Database.Table<PrinterConfigs>().DeleteAsync(f => f.Id == id);
        }

    }
}
