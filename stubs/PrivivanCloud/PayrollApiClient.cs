// Stand-in for the company's cloud client library: the payroll API client that sends a declaration
// (and the FPOC files) to the control service at apiUrl over HTTP and returns its report. Only the
// members the control tools (N4DS.ControlTool) call. The request is an XML document:
//   <validation fileName= nature= type= norme=><dsn>base64</dsn><fpoc>base64</fpoc>...</validation>
// posted to <apiUrl>/dsn or <apiUrl>/fpoc, the credentials in X-Licence, X-WebKey, X-Version,
// X-Folder and X-Software headers. 200 gives the report, 503 ServiceOff, any other status Failed; no
// answer at all gives a PrivivanProxyException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Privivan.Cloud.Proxy.Contracts.BudgetInsight.OL;
using Privivan.Cloud.Proxy.Contracts.Exceptions;
using Privivan.Cloud.Proxy.Contracts.Payroll;

namespace Privivan.Cloud.Proxy.Contracts.BudgetInsight.OL
{
  public class OLCredentials
  {
    public ulong Licence { get; set; }
    public string WebKey { get; set; }
    public string Version { get; set; }
    public Guid FolderGuid { get; set; }
    public Guid SoftwareGuid { get; set; }
  }
}

namespace Privivan.Cloud.Proxy.Contracts.Exceptions
{
  public class PrivivanProxyException : Exception
  {
    public PrivivanProxyException(string message, Exception inner) : base(message, inner) { }
  }
}

namespace Privivan.Cloud.Proxy.Contracts.Payroll
{
  public enum DsnReportStatus { Success, Ok, ServiceOff, Failed }

  public class ReportContent
  {
    readonly byte[] data;
    public ReportContent(byte[] data) { this.data = data; }
    public byte[] GetData() => data;
  }

  public class DsnReportDto
  {
    public DsnReportStatus Status { get; set; }
    public ReportContent ReportXmlContent { get; set; }
  }

  public class FpocDsnReportDto
  {
    public DsnReportStatus Status { get; set; }
    public ReportContent ReportCsvContent { get; set; }
  }
}

namespace Privivan.Cloud.Proxy.OLClient
{
  public class PayrollApiClient
  {
    readonly Uri api;
    readonly WebClient client = new WebClient();

    public PayrollApiClient(OLCredentials credentials, string apiUrl)
    {
      api = new Uri(apiUrl.EndsWith("/") ? apiUrl : apiUrl + "/");
      client.Headers["X-Licence"] = credentials.Licence.ToString();
      client.Headers["X-WebKey"] = credentials.WebKey ?? "";
      client.Headers["X-Version"] = credentials.Version ?? "";
      client.Headers["X-Folder"] = credentials.FolderGuid.ToString();
      client.Headers["X-Software"] = credentials.SoftwareGuid.ToString();
    }

    /// <summary>The web client that carries the credentials; its Proxy is used by every call.</summary>
    public WebClient GetAuthWebClient() => client;

    public bool Ping() => Send("ping", null, out _) == HttpStatusCode.OK;

    public DsnReportDto ValidateDsn(Stream dsn, string fileName, string nature, string type, string norme)
    {
      var status = Send("dsn", Request(dsn, Enumerable.Empty<Stream>(), fileName, nature, type, norme), out var report);
      return new DsnReportDto { Status = Status(status, DsnReportStatus.Success), ReportXmlContent = new ReportContent(report) };
    }

    public FpocDsnReportDto ValidateFpocDsn(Stream dsn, List<MemoryStream> fpocFiles, string fileName, string nature, string type, string norme)
    {
      var status = Send("fpoc", Request(dsn, fpocFiles, fileName, nature, type, norme), out var report);
      return new FpocDsnReportDto { Status = Status(status, DsnReportStatus.Ok), ReportCsvContent = new ReportContent(report) };
    }

    static DsnReportStatus Status(HttpStatusCode status, DsnReportStatus ok) =>
      status == HttpStatusCode.OK ? ok : status == HttpStatusCode.ServiceUnavailable ? DsnReportStatus.ServiceOff : DsnReportStatus.Failed;

    static string Base64(Stream stream)
    {
      using (var copy = new MemoryStream())
      {
        stream.CopyTo(copy);
        return Convert.ToBase64String(copy.ToArray());
      }
    }

    static byte[] Request(Stream dsn, IEnumerable<Stream> fpocFiles, string fileName, string nature, string type, string norme) =>
      System.Text.Encoding.UTF8.GetBytes(new XElement("validation", new XAttribute("fileName", fileName ?? ""), new XAttribute("nature", nature ?? ""), new XAttribute("type", type ?? ""), new XAttribute("norme", norme ?? ""),
        new XElement("dsn", Base64(dsn)), fpocFiles.Select(f => new XElement("fpoc", Base64(f)))).ToString());

    HttpStatusCode Send(string path, byte[] request, out byte[] response)
    {
      response = null;
      try
      {
        response = request == null ? client.DownloadData(new Uri(api, path)) : client.UploadData(new Uri(api, path), request);
        return HttpStatusCode.OK;
      }
      catch (WebException e) when (e.Response is HttpWebResponse http)
      {
        return http.StatusCode;
      }
      catch (WebException e)
      {
        throw new PrivivanProxyException("The payroll API at " + api + " did not answer: " + e.Message, e);
      }
    }
  }
}
