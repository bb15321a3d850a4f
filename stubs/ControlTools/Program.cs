// Stand-in for the outside declaration control tools (DADSU-CTL, DSN-CTL, DSN-FPOC, DSN-val, AED) and
// for the company's cloud control service. One program checks the N4DS text it is given (malformed
// lines, empty values, a SIREN that is not 9 digits, a NIR that is not 13 or 15 characters, missing
// S10.G00.00 rubriques and, for FPOC, the rubriques the files of the FPOC folder require; what is
// missing is reported on the envoi's first line and header group) and writes
// the report in the format and at the place each tool's handler reads. The build copies it under
// each tool's name (DADSUCTL.exe, DSNCTL.exe, DSNFPOC.exe, AED.exe); dsnval.cmd starts DSN-val:
//   DADSUCTL|DSNCTL|DSNFPOC /CTLP <parameter file>     (or ControlTools dadsu|dsn|fpoc /CTLP ...)
//   ControlTools dsnval [-nc] -o <dir> <txt> | -du   (an "update.pending" file beside it is an update to install)
//   AED <txt> -rapport <report> -mode CSV
//   ControlTools serve [port] [latest version] [web key ...]
//     127.0.0.1 (default 8091, 2020.1.0.0, demo): the cloud control service (GET ping, POST dsn and
//     fpoc with an accepted X-WebKey, a DSN norme PnnVnn, else 503) and the tools' version page
//     (GET version: "Version x.y.z.w (xyzw)").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace ControlTools
{
  public class Anomaly
  {
    public int Line;
    public string Code, Heading, Value, Message, Nir;
    public bool Blocking;
  }

  public static class Checker
  {
    /// <summary>
    /// This stub writes this one fixed version into every report it produces, whereas each real
    /// control tool reports the version that is actually installed.
    /// </summary>
    public const string Version = "2020.1.0.0";
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);
    static readonly string[] Mandatory = { "S10.G00.00.001", "S10.G00.00.002", "S10.G00.00.003", "S10.G00.00.005", "S10.G00.00.006" };

    public static string[] Read(string path) => File.ReadAllLines(path, Ansi);

    /// <summary>The declaration's anomalies; requiredFiles, for FPOC, each list one required rubrique code a line.</summary>
    public static List<Anomaly> Check(string[] lines, IEnumerable<string[]> requiredFiles = null)
    {
      var anomalies = new List<Anomaly>();
      var present = new Dictionary<string, string>();
      string nir = "";
      for (int i = 0; i < lines.Length; i++)
      {
        var match = Regex.Match(lines[i], @"^(S\d\d\.G\d\d\.\d\d\.\d\d\d),'(.*)'$");
        if (!match.Success)
        {
          anomalies.Add(new Anomaly { Line = i + 1, Code = "E001", Heading = "", Value = lines[i], Message = "Ligne mal formée", Blocking = true, Nir = nir });
          continue;
        }
        string code = match.Groups[1].Value, value = match.Groups[2].Value;
        present[code] = value;
        if (code == "S21.G00.30.001")
          nir = value;
        string message = null, id = null;
        if ((code == "S10.G00.01.001" || code == "S21.G00.06.001") && !Regex.IsMatch(value, @"^\d{9}$"))
        { id = "E002"; message = "Le SIREN doit comporter 9 chiffres"; }
        else if (code == "S21.G00.30.001" && value.Length != 13 && value.Length != 15)
        { id = "E003"; message = "Le NIR doit comporter 13 ou 15 caractères"; }
        if (message != null)
          anomalies.Add(new Anomaly { Line = i + 1, Code = id, Heading = code, Value = value, Message = message, Blocking = true, Nir = nir });
        else if (value.Length == 0)
          anomalies.Add(new Anomaly { Line = i + 1, Code = "W001", Heading = code, Value = value, Message = "Rubrique vide", Blocking = false, Nir = nir });
      }
      foreach (var code in Mandatory.Where(c => !present.ContainsKey(c)))
        anomalies.Add(new Anomaly { Line = 1, Code = "E004", Heading = code.Substring(0, 10), Value = "", Message = "Absence de la rubrique " + code + ".", Blocking = true, Nir = "" });
      foreach (var code in (requiredFiles ?? Enumerable.Empty<string[]>()).SelectMany(f => f).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).Distinct())
      {
        if (!present.TryGetValue(code, out var value))
          anomalies.Add(new Anomaly { Line = 1, Code = "F001", Heading = "S10.G00.00", Value = "", Message = "Rubrique " + code + " exigée par l'organisme absente", Blocking = true, Nir = "" });
        else if (value.Length == 0)
          anomalies.Add(new Anomaly { Line = Array.FindIndex(lines, l => l.StartsWith(code + ",")) + 1, Code = "T001", Heading = code, Value = "", Message = "Rubrique " + code + " exigée par l'organisme vide", Blocking = false, Nir = "" });
      }
      return anomalies;
    }

    static string Value(string[] lines, string code) => lines.Select(l => Regex.Match(l, "^" + Regex.Escape(code) + ",'(.*)'$")).FirstOrDefault(m => m.Success)?.Groups[1].Value ?? "";

    static string Type(Anomaly a) => a.Blocking ? "Bloquant" : "Avertissement non bloquant";

    /// <summary>The CSV report of DADSU-CTL ("dadsu"), DSN-CTL ("dsn") or DSN-FPOC ("fpoc").</summary>
    public static string CtlReport(string kind, string file, string[] lines, List<Anomaly> anomalies)
    {
      var ok = anomalies.Any(a => a.Blocking) ? "KO" : "OK";
      var employees = lines.Count(l => l.StartsWith("S21.G00.30.001,"));
      var siren = Value(lines, "S21.G00.06.001");
      var nic = Value(lines, "S21.G00.06.002");
      var rows = new List<string>
      {
        $"F;\"{Path.GetFileName(file)}\";;{Version};{DateTime.Now:dd/MM/yyyy HH:mm};{ok};{employees};{lines.Sum(l => l.Length + 2)};1;{(ok == "OK" ? 1 : 0)};{(ok == "OK" ? 0 : 1)};{anomalies.Count};{anomalies.Count};0;0;{anomalies.Count};{anomalies.Count};0;{Value(lines, "S20.G00.05.010")}",
        kind == "dadsu"
          ? $"D;1;{ok};{employees};{siren};{nic};\"{Value(lines, "S10.G00.01.003")}\";;{Value(lines, "S20.G00.05.001")};;;;{anomalies.Count};{anomalies.Count}"
          : $"D;1;{ok};{employees};{siren};{nic};{Value(lines, "S20.G00.05.001")};{Value(lines, "S20.G00.05.003")};0;{anomalies.Count};{anomalies.Count}",
      };
      int n = 0;
      foreach (var a in anomalies)
      {
        var code = kind == "fpoc" && !a.Blocking && a.Code.StartsWith("W") ? "V" + a.Code.Substring(1) : a.Code;
        var common = $"A;1;1;{++n};{code};{a.Line};{a.Heading};\"{a.Heading}\";\"{a.Value}\";;;;{a.Nir}/";
        var description = $"\"{code} / {Type(a)} / {a.Message}\"";
        rows.Add(kind == "dadsu" ? $"{common};;{nic};{description}"
          : kind == "dsn" ? $"{common};;{description};\"{a.Message}\""
          : $"{common};;{description};\"{a.Message}\";{(code.StartsWith("F") || code.StartsWith("T") ? a.Heading : "")};");
      }
      return string.Join("\r\n", rows) + "\r\n";
    }

    /// <summary>The DSN-val XML report, with its version comment.</summary>
    public static string XmlReport(List<Anomaly> anomalies) =>
      new XDocument(new XComment(" Version : " + Version + " "), new XElement("rapport",
        new XElement("declaration_anomalie", anomalies.Select(a => new XElement("description",
          new XElement("message", a.Message), new XElement("categorie", a.Blocking ? "bloquant" : "non-bloquant"), new XElement("numero_ligne", a.Line)))))).ToString();

    /// <summary>The AED CSV report: three header lines, then one row an anomaly.</summary>
    public static string AedReport(string file, List<Anomaly> anomalies)
    {
      var rows = new List<string> { "Autocontrôle AE;" + Path.GetFileName(file), "Version;" + Version, "Numéro;Ligne;Rubrique;Libellé;Valeur;Contrôle;Type;Description;NIR;Période;Message" };
      int n = 0;
      rows.AddRange(anomalies.Select(a => $"{++n};{a.Line};{a.Heading};{a.Heading};{a.Value};{a.Code};{Type(a)};{a.Message};'{a.Nir};;{a.Message}"));
      return string.Join("\r\n", rows) + "\r\n";
    }

    public static void Write(string path, string text) => File.WriteAllText(path, text, Ansi);
  }

  public static class Program
  {
    static readonly Dictionary<string, string> Names = new Dictionary<string, string> { { "DADSUCTL", "dadsu" }, { "DSNCTL", "dsn" }, { "DSNFPOC", "fpoc" }, { "AED", "aed" } };

    public static int Main(string[] args)
    {
      var kind = Names.TryGetValue(Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location).ToUpperInvariant(), out var named) ? named : args.FirstOrDefault();
      var rest = named != null ? args : args.Skip(1).ToArray();
      switch (kind)
      {
        case "dadsu":
        case "dsn":
        case "fpoc": return Ctl(kind, rest);
        case "dsnval": return DsnVal(rest.ToList());
        case "aed": return Aed(rest);
        case "serve": return Serve(rest.Length > 0 ? int.Parse(rest[0]) : 8091, rest.Length > 1 ? rest[1] : Checker.Version, rest.Skip(2).DefaultIfEmpty("demo").ToArray());
        default:
          Console.Error.WriteLine("usage: ControlTools dadsu|dsn|fpoc /CTLP <file> | dsnval ... | aed ... | serve [port]");
          return 5;
      }
    }

    static int Ctl(string kind, string[] args)
    {
      var i = Array.IndexOf(args, "/CTLP");
      if (i < 0 || i + 1 >= args.Length || !File.Exists(args[i + 1]))
        return 30;
      var parameters = File.ReadAllLines(args[i + 1], Encoding.GetEncoding(1252)).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
      if (!(parameters.TryGetValue("DADSU", out var txt) || parameters.TryGetValue("DSN", out txt)) || !File.Exists(txt) || !parameters.TryGetValue("REP_BILAN", out var dir))
        return 31;
      var lines = Checker.Read(txt);
      IEnumerable<string[]> required = null;
      if (kind == "fpoc")
      {
        if (!parameters.TryGetValue("REP_FPOC", out var fpoc) || !Directory.Exists(fpoc))
          return 32;
        required = Directory.GetFiles(fpoc).Select(Checker.Read).ToList();
      }
      var anomalies = Checker.Check(lines, required);
      Checker.Write(Path.Combine(dir, Path.GetFileNameWithoutExtension(txt) + "_BILAN.csv"), Checker.CtlReport(kind, txt, lines, anomalies));
      return anomalies.Any(a => a.Blocking) ? 1 : 0;
    }

    static int DsnVal(List<string> args)
    {
      var pending = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.pending");
      if (args.Contains("-du"))
      {
        if (!File.Exists(pending))
          return 17;
        Console.WriteLine("Mise à jour " + File.ReadAllText(pending).Trim() + " installée.");
        File.Delete(pending);
        return 15;
      }
      var o = args.IndexOf("-o");
      if (o < 0 || o + 2 >= args.Count)
        return 1;
      // Without -nc DSN-val first checks for an update: it must be installed, else the check is to be run with -nc.
      if (!args.Contains("-nc"))
        return File.Exists(pending) ? 9 : 17;
      string dir = args[o + 1], txt = args[o + 2];
      if (!File.Exists(txt))
        return 2;
      if (!Directory.Exists(dir))
        return 7;
      File.WriteAllText(Path.Combine(dir, Path.GetFileName(txt) + ".xml"), Checker.XmlReport(Checker.Check(Checker.Read(txt))), Encoding.UTF8);
      return 0;
    }

    static int Aed(string[] args)
    {
      var r = Array.IndexOf(args, "-rapport");
      if (args.Length < 1 || r < 0 || r + 1 >= args.Length)
        return -1;
      if (!File.Exists(args[0]))
      {
        Console.Error.WriteLine("Exception inattendue Le fichier " + args[0] + " est introuvable");
        return 1;
      }
      Checker.Write(args[r + 1], Checker.AedReport(args[0], Checker.Check(Checker.Read(args[0]))));
      return 0;
    }

    public static int Serve(int port, string latest, string[] webKeys)
    {
      var listener = Listen(port, latest, webKeys);
      Console.WriteLine("cloud control service: http://127.0.0.1:" + port + "/");
      if (Console.In.ReadLine() == null)
        Thread.Sleep(Timeout.Infinite);
      listener.Close();
      return 0;
    }

    /// <summary>The cloud control service and the tools' version page, until the listener is closed.</summary>
    public static HttpListener Listen(int port, string latest, params string[] webKeys)
    {
      var listener = new HttpListener();
      listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
      LoopbackServer.Serve(listener, context => Answer(context, latest, webKeys));
      return listener;
    }

    static void Answer(HttpListenerContext context, string latest, string[] webKeys)
    {
      var request = context.Request;
      var response = context.Response;
      string text = null;
      XElement validation = null;
      if (request.HttpMethod == "POST")
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
          validation = XElement.Parse(reader.ReadToEnd());
      if (request.Url.AbsolutePath.EndsWith("/ping"))
        text = "pong";
      else if (request.Url.AbsolutePath.EndsWith("/version"))
        text = "Version " + latest + " (" + latest.Replace(".", "") + ")";
      else if (validation == null || !(request.Url.AbsolutePath.EndsWith("/dsn") || request.Url.AbsolutePath.EndsWith("/fpoc")))
        response.StatusCode = 404;
      else if (!webKeys.Contains(request.Headers["X-WebKey"]))
        response.StatusCode = 401;
      else if (!Regex.IsMatch((string)validation.Attribute("norme") ?? "", @"^P\d\dV\d\d$"))
        response.StatusCode = 503;
      else
      {
        string[] Lines(XElement e) => Encoding.GetEncoding(1252).GetString(Convert.FromBase64String(e.Value)).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        var lines = Lines(validation.Element("dsn"));
        if (request.Url.AbsolutePath.EndsWith("/dsn"))
          text = Checker.XmlReport(Checker.Check(lines));
        else
          text = Checker.CtlReport("fpoc", (string)validation.Attribute("fileName"), lines, Checker.Check(lines, validation.Elements("fpoc").Select(Lines).ToList()));
      }
      if (text != null)
      {
        var body = (request.Url.AbsolutePath.EndsWith("/fpoc") ? Encoding.GetEncoding(1252) : Encoding.UTF8).GetBytes(text);
        response.OutputStream.Write(body, 0, body.Length);
      }
      response.Close();
    }
  }
}
