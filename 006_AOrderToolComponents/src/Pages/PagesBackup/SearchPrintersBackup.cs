/*
 * Serves the shared printer search at /searchBackup, storing the found printers under "Backup"
 * with menu value 2.
 */
using Microsoft.AspNetCore.Components;

namespace A_OrderTool.Components.Pages.PagesBackup;

[Route("/searchBackup")]
public class SearchPrintersBackup : SearchPrintersBase<SearchPrintersBackup>
{
    protected override string TypePrinter => "Backup";
    protected override int MenuValue => 2;
}
