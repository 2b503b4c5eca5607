using System.Net;
using System.Net.Sockets;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace A_OrderTool.Tests;

/// <summary>
/// Shared test setup: one database folder for the whole run (the managers keep one static
/// connection) and a small HTTP server on 127.0.0.1.
/// </summary>
public static class TestHelpers
{
    public static readonly string DatabasePath = Directory.CreateTempSubdirectory("aordertool-tests").FullName;

    /// <summary>The stand-in printer's address, set by tests/run.sh.</summary>
    public static string PrinterIp => Environment.GetEnvironmentVariable("TEST_PRINTER_IP") ?? "";

    /// <summary>An SNMP agent of another maker, set by tests/run.sh.</summary>
    public static string OtherMakerIp => Environment.GetEnvironmentVariable("TEST_OTHER_MAKER_IP") ?? "";

    public static HttpListener Serve(Func<HttpListenerContext, Task> handle, out string baseUrl)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        baseUrl = $"http://127.0.0.1:{port}";
        var listener = new HttpListener();
        listener.Prefixes.Add(baseUrl + "/");
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                await handle(context);
                context.Response.Close();
            }
        });
        return listener;
    }

    public static async Task Write(HttpListenerContext context, string body, int status = 200)
    {
        context.Response.StatusCode = status;
        var bytes = System.Text.Encoding.UTF8.GetBytes(body);
        await context.Response.OutputStream.WriteAsync(bytes);
    }
}
