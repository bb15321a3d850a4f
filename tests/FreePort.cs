using System.Net;
using System.Net.Sockets;

/// <summary>A loopback port free at the time of the call, for a stand-in server started by a test; shared by the test projects.</summary>
internal static class FreePort
{
  public static int Get()
  {
    var probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    var port = ((IPEndPoint)probe.LocalEndpoint).Port;
    probe.Stop();
    return port;
  }
}
