// The GameServer stand-in run in-process on a loopback port chosen once, which SOM2_BASE_URL names
// before NetworkHttp is first used.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;

public class Server : IDisposable
{
    static readonly string url;
    readonly WebApplication app;

    static Server()
    {
        // Binding port 0 lets the OS pick a free loopback port, which is read and then released
        // for the app to use.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        url = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("SOM2_BASE_URL", url + "/Test/SOM2/");
    }

    [ModuleInitializer]
    internal static void PointGameAtServer()
    {
        // Running the static constructor at module load sets SOM2_BASE_URL before any test reaches
        // NetworkHttp.
        RuntimeHelpers.RunClassConstructor(typeof(Server).TypeHandle);
    }

    public Server()
    {
        app = GameServer.Build(new[] { "--urls", url });
        // Wait blocks until the server is started, so tests can post at once.
        app.StartAsync().Wait();
    }

    public void Dispose()
    {
        app.StopAsync().Wait();
        app.DisposeAsync().AsTask().Wait();
    }
}
