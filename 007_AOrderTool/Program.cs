/*
 * Registers the services as singletons, builds the app, and maps the root component with
 * interactive server rendering. The page assembly is added so that its routes resolve.
 */
using A_OrderTool.Domain.Services;
using A_OrderTool.Domain.Services.Interfaces;
using A_OrderTool.Printers.Services;
using A_OrderTool.Printers.Services.Interfaces;
using MudBlazor.Services;

// The start of A-OrderTool: the components of A_OrderTool.Components served with interactive
// server rendering on ASP.NET Core, in place of the MAUI BlazorWebView.
var builder = WebApplication.CreateBuilder(args);
// Serves the static web assets of referenced projects and packages, such as MudBlazor's styles and
// scripts, when the app runs from its build output.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();
builder.Services.AddLocalization();
// A singleton is one instance per process, shared by every connected circuit, so these services
// must tolerate concurrent use.
builder.Services.AddSingleton<IRestServices, RestServices>();
builder.Services.AddSingleton<IPrinterService, PrinterService>();
builder.Services.AddSingleton<IPrinterConfigService, PrinterConfigService>();
builder.Services.AddSingleton<IPrinterGenericService, PrinterGenericService>();
builder.Services.AddSingleton<ISnmpService, SnmpService>();
builder.Services.AddSingleton<IPrinterFindService, PrinterFindService>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
// Without the extra assembly, routes declared in the components project, such as /searchBackup,
// would not be found.
app.MapRazorComponents<A_OrderTool.App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(A_OrderTool.Components.Pages.Home).Assembly);

app.Run();
