/*
 * Exposes the general UI texts as static properties over one ResourceManager, each property
 * reading the key that equals its own name.
 */
using System.Resources;

namespace A_OrderTool.Resources;

/// <summary>
/// The general texts (AOrderToolGeneral.resx, Dutch in AOrderToolGeneral.nl.resx), read through
/// IStringLocalizer&lt;AOrderToolGeneral&gt; or the static properties below, in the current UI culture.
/// </summary>
public class AOrderToolGeneral
{
    /// <summary>
    /// The base name must match the embedded resource's namespace-qualified name. Otherwise
    /// GetString throws MissingManifestResourceException on first use.
    /// </summary>
    public static ResourceManager ResourceManager { get; } = new("A_OrderTool.Resources.AOrderToolGeneral", typeof(AOrderToolGeneral).Assembly);

    /// <summary>
    /// GetString reads CurrentUICulture and falls back to the neutral resources. Renaming a
    /// property changes its key through nameof, so the resx files must change with it. A missing
    /// key still yields null despite the ! operator.
    /// </summary>
    public static string tlt_Before => ResourceManager.GetString(nameof(tlt_Before))!;
    public static string tlt_Preferrred => ResourceManager.GetString(nameof(tlt_Preferrred))!;
    public static string tlt_Searching => ResourceManager.GetString(nameof(tlt_Searching))!;
    public static string tlt_AddManualPrinter => ResourceManager.GetString(nameof(tlt_AddManualPrinter))!;
    public static string tlt_ConnectToPrinter => ResourceManager.GetString(nameof(tlt_ConnectToPrinter))!;
    public static string tlt_ConnectedPrintersSummary => ResourceManager.GetString(nameof(tlt_ConnectedPrintersSummary))!;
    public static string tlt_PrinterBackupConfiguring => ResourceManager.GetString(nameof(tlt_PrinterBackupConfiguring))!;
    public static string tlt_FinalizeBackup => ResourceManager.GetString(nameof(tlt_FinalizeBackup))!;
    public static string tlt_PrepareRestoreSettings => ResourceManager.GetString(nameof(tlt_PrepareRestoreSettings))!;
    public static string tlt_RestoreConfiguration => ResourceManager.GetString(nameof(tlt_RestoreConfiguration))!;
    public static string tlt_FinalizeRestore => ResourceManager.GetString(nameof(tlt_FinalizeRestore))!;
    public static string tlt_ViewBackup => ResourceManager.GetString(nameof(tlt_ViewBackup))!;
}
