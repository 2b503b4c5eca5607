// Stand-in for .NET MAUI: only the members that A-OrderTool's components call (Preferences,
// FileSystem, AppInfo, Application), for running the app on ASP.NET Core where MAUI can't run.
using System.Reflection;
using System.Text.Json;

namespace Microsoft.Maui.Storage
{
    public interface IPreferences
    {
        string Get(string key, string defaultValue);
    }

    /// <summary>
    /// Preferences kept in preferences.json in the app-data folder, so they survive a restart.
    /// </summary>
    public static class Preferences
    {
        private static readonly object FileLock = new();
        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        public static IPreferences Default { get; } = new FilePreferences();

        public static string Get(string key, string defaultValue)
        {
            lock (FileLock)
            {
                return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string key, string value)
        {
            lock (FileLock)
            {
                var values = Read();
                values[key] = value;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        private static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new() : new();

        private class FilePreferences : IPreferences
        {
            public string Get(string key, string defaultValue) => Preferences.Get(key, defaultValue);
        }
    }

    public static class FileSystem
    {
        /// <summary>
        /// A-OrderTool under the user's local application data, created when missing.
        /// </summary>
        public static string AppDataDirectory =>
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "A-OrderTool")).FullName;
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class AppInfo
    {
        /// <summary>The version of the running program.</summary>
        public static Version Version => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version ?? new Version(1, 0, 0);
    }
}

namespace Microsoft.Maui.Controls
{
    public class Application
    {
        public static Application Current { get; set; } = new();

        /// <summary>Ends the program.</summary>
        public virtual void Quit() => Environment.Exit(0);
    }
}
