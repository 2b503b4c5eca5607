/*
 * Serves the shared printer search at /searchRestore, storing the found printers under "Restore"
 * with menu value 3.
 */
using Microsoft.AspNetCore.Components;

namespace A_OrderTool.Components.Pages.Restore;

[Route("/searchRestore")]
public class SearchPrintersRestore : SearchPrintersBase<SearchPrintersRestore>
{
    protected override string TypePrinter => "Restore";
    protected override int MenuValue => 3;
}
