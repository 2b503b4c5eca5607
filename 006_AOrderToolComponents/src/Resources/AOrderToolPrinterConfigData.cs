namespace A_OrderTool.Resources;

/// <summary>
/// The printer configuration texts (AOrderToolPrinterConfigData.resx); no key is read yet.
/// </summary>
public class AOrderToolPrinterConfigData
{
}
