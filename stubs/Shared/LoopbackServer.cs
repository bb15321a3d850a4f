// Shared by the stand-in servers of stubs/: answers each request of a listener on a background
// thread until the listener is closed, and the SOAP 1.1 envelope of the SOAP stand-ins.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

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

  public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

  /// <summary>A soap:Fault (status 500); without its detail element Mono's client raises SoapHeaderException instead of SoapException.</summary>
  public static XElement Fault(HttpListenerResponse response, string code, string message)
  {
    response.StatusCode = 500;
    return new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message), new XElement("detail"));
  }

  /// <summary>
  /// Answers each SOAP request with the envelope of what answer makes of the body's first element;
  /// when that throws, with what fault makes of the exception (fault may set the status code).
  /// </summary>
  public static void ServeSoap(HttpListener listener, Func<XElement, XElement> answer, Func<HttpListenerResponse, Exception, XElement> fault)
  {
    Serve(listener, context =>
    {
      XElement response;
      try
      {
        string text;
        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
          text = reader.ReadToEnd();
        response = answer(XDocument.Parse(text).Root.Element(Soap + "Body").Elements().First());
      }
      catch (Exception e)
      {
        response = fault(context.Response, e);
      }
      var body = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", response))).ToString());
      context.Response.ContentType = "text/xml; charset=utf-8";
      context.Response.OutputStream.Write(body, 0, body.Length);
      context.Response.Close();
    });
  }
}
