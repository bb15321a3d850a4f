// Shared by the stand-in servers of stubs/: answers each request of a listener on a background
// thread until the listener is closed.
using System;
using System.Net;
using System.Threading;

internal static class LoopbackServer
{
  public static void Serve(HttpListener listener, Action<HttpListenerContext> answer)
  {
    listener.Start();
    new Thread(() =>
    {
      while (listener.IsListening)
      {
        HttpListenerContext context;
        try { context = listener.GetContext(); }
        catch (HttpListenerException) { return; }
        catch (ObjectDisposedException) { return; }
        answer(context);
      }
    }) { IsBackground = true }.Start();
  }
}
