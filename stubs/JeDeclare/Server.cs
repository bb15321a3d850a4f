// Stand-in for the declaration-filing web service (the "CommunicationV2Service" SOAP endpoint) on
// 127.0.0.1: it checks each request, stores deposits under new numbers, makes their deposit,
// conformity and reception acknowledgments from the deposited file, lists them and returns them as
// MIME messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace JeDeclare
{
  public class Server
  {
    public const string Path = "/webservices/wspid_spring/CommunicationV2Service/";
    static readonly XNamespace Ns = "http://communication.v2.ws.jedeclare.com/";
    static readonly string[] Procedures = { "TVA", "TDFC", "DUCS", "DADSU", "DUE", "DEB", "DRP", "FACTURE", "CAMPAGNE", "ARCHIVE", "DNA", "PAIE", "DSI", "DSN", "RELEVE" };

    class Piece
    {
      public string Account, Numero, Type, Procedure, Mime;
      public DateTime Date;
      public bool Fetched;
    }

    readonly Dictionary<string, string> accounts;
    readonly List<Piece> pieces = new List<Piece>();
    readonly HttpListener listener = new HttpListener();
    int lastNumero = 100000;

    /// <param name="accounts">User name to password.</param>
    public Server(int port, Dictionary<string, string> accounts)
    {
      this.accounts = accounts;
      Url = "http://127.0.0.1:" + port + Path;
      listener.Prefixes.Add(Url);
    }

    public string Url { get; }

    public void Start()
    {
      LoopbackServer.ServeSoap(listener, request =>
      {
        lock (pieces)
          return Handle(request);
      }, (response, e) => LoopbackServer.Fault(response, "soap:Client", e.Message));
    }

    public void Stop() => listener.Close();

    static string Value(XElement parent, string name) => parent?.Element(Ns + name)?.Value;

    static XElement Reply(string operation, string code, params object[] content) => new XElement(Ns + (operation + "Response"), new XElement(Ns + "codeRetour", code), content);

    XElement Handle(XElement request)
    {
      var operation = request.Name.LocalName.Replace("Request", "");
      var auth = request.Element(Ns + "Authentification");
      var account = Value(auth, "nom");
      if (account == null || !accounts.TryGetValue(account, out var password) || password != Value(auth, "motDePasse"))
        return Reply(operation, "06");
      switch (operation)
      {
        case "DeposeInterchange": return Depose(account, request.Element(Ns + "Depot"));
        case "ListeDisponibilite": return Liste(account, request.Element(Ns + "RequeteListe"));
        case "DemandeAccuse": return Accuse(account, request.Element(Ns + "RequeteDemandePiece"));
        default: return Reply(operation, "05");
      }
    }

    XElement Depose(string account, XElement depot)
    {
      var content = Value(depot, "pieceJointe");
      if (string.IsNullOrEmpty(content))
        return Reply("DeposeInterchange", "02");
      if (Value(depot, "contentType") != "text/plain")
        return Reply("DeposeInterchange", "10");
      byte[] bytes;
      try { bytes = Convert.FromBase64String(content); }
      catch (FormatException) { return Reply("DeposeInterchange", "10"); }
      var procedure = Value(depot, "typeProcedure");
      if (!Procedures.Contains(procedure))
        return Reply("DeposeInterchange", "11");

      var text = Encoding.GetEncoding("iso-8859-15").GetString(bytes);
      var numero = (++lastNumero).ToString(CultureInfo.InvariantCulture);
      var declarations = Declarations(text);
      var ok = declarations.Count(d => d);
      var date = DateTime.Now;
      var subject = Value(depot, "sujet") ?? string.Empty;
      foreach (var type in new[] { "00", "01", "02" })
        pieces.Add(new Piece { Account = account, Numero = numero, Type = type, Procedure = procedure, Date = date, Mime = Mime(type, numero, subject, date, declarations.Count, ok) });
      return Reply("DeposeInterchange", "00", new XElement(Ns + "numero", numero));
    }

    /// <summary>One entry a declaration of the file (a S20.G00.05 group), true when it names its month and a 9-digit SIREN.</summary>
    static List<bool> Declarations(string text)
    {
      var result = new List<bool>();
      bool month = false, siren = false;
      foreach (var line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
      {
        var match = Regex.Match(line, @"^(S\d\d\.G\d\d\.\d\d\.\d\d\d),'(.*)'$");
        if (!match.Success)
          continue;
        var code = match.Groups[1].Value;
        var value = match.Groups[2].Value;
        if (code == "S20.G00.05.001")
        {
          if (result.Count > 0)
            result[result.Count - 1] = month && siren;
          result.Add(false);
          month = siren = false;
        }
        month |= code == "S20.G00.05.005" && value.Length > 0;
        siren |= code == "S21.G00.06.001" && Regex.IsMatch(value, @"^\d{9}$");
      }
      if (result.Count > 0)
        result[result.Count - 1] = month && siren;
      return result;
    }

    XElement Liste(string account, XElement query)
    {
      var type = Value(query, "typeDeListe");
      var types = type == "00" || type == "01" || type == "02" || type == "03" ? new[] { type } : type == "04" ? new[] { "01", "02", "03" } : type == "05" ? new[] { "01", "02" } : type == "99" ? new[] { "00", "01", "02", "03" } : null;
      var status = Value(query, "statutPiece");
      if (types == null || (status != "NOUVEAU" && status != "TOUS") || !Procedures.Contains(Value(query, "typeProcedure")))
        return Reply("ListeDisponibilite", "05");
      var selected = pieces.Where(p => p.Account == account && types.Contains(p.Type) && p.Procedure == Value(query, "typeProcedure") && (status == "TOUS" || !p.Fetched));
      if (Value(query, "dateDebut") != null && Value(query, "dateFin") != null)
      {
        var begin = DateTime.ParseExact(Value(query, "dateDebut"), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        var end = DateTime.ParseExact(Value(query, "dateFin"), "dd/MM/yyyy", CultureInfo.InvariantCulture).AddDays(1);
        selected = selected.Where(p => p.Date >= begin && p.Date < end);
      }
      return Reply("ListeDisponibilite", "00", new XElement(Ns + "listeInfo", selected.Select(p => new XElement(Ns + "InfoListe", new XElement(Ns + "typeDePiece", p.Type), new XElement(Ns + "numero", p.Numero)))));
    }

    XElement Accuse(string account, XElement query)
    {
      var numero = Value(query, "numero");
      var piece = pieces.FirstOrDefault(p => p.Numero == numero && p.Type == Value(query, "typePiece"));
      if (piece == null)
        return Reply("DemandeAccuse", "07");
      if (piece.Account != account)
        return Reply("DemandeAccuse", "08");
      piece.Fetched = true;
      return Reply("DemandeAccuse", "00", new XElement(Ns + "pieceJointe", Convert.ToBase64String(Encoding.ASCII.GetBytes(piece.Mime))));
    }

    /// <summary>The acknowledgment as a MIME message: a text part, the EDI part naming the deposit, and avis.xml.</summary>
    static string Mime(string type, string numero, string subject, DateTime date, int declarations, int ok)
    {
      var kind = type == "00" ? "Accusé de dépôt" : type == "01" ? "Avis de conformité" : "Accusé de réception";
      var avis = type == "02"
        ? new XElement("avisReceptionSigne", Enumerable.Range(1, ok).Select(i => new XElement("declarationsAcceptees", i)), Enumerable.Range(ok + 1, declarations - ok).Select(i => new XElement("declarationsRefusees", i)))
        : new XElement("avisConformiteSigne", new XElement("nbDecl", declarations), new XElement("nbDeclOk", ok), new XElement("nbDeclKo", declarations - ok),
            new XElement("numeroAds", numero), new XElement("lienProfond", "https://127.0.0.1/suivi?numero=" + numero));
      var edi = "UNB+UNOC:3+JEDECLARE+EMETTEUR'NAD+DT+JEDECLARE'RFF+ACD:" + numero + "'UNZ+1'";
      string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
      string Q(string s) => string.Concat(Encoding.UTF8.GetBytes(s).Select(b => b >= 33 && b <= 126 && b != '=' && b != '?' && b != '_' ? ((char)b).ToString() : b == ' ' ? "_" : "=" + b.ToString("X2")));
      var lines = new[]
      {
        "Date: " + date.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + date.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", "")
          + " (" + (TimeZoneInfo.Local.IsDaylightSavingTime(date) ? TimeZoneInfo.Local.DaylightName : TimeZoneInfo.Local.StandardName) + ")",
        "From: jedeclare <noreply@jedeclare.invalid>",
        "Subject: =?UTF-8?Q?" + Q(kind + " " + numero) + "?=",
        "MIME-Version: 1.0",
        "Content-Type: multipart/mixed; boundary=\"OUT\"",
        "",
        "--OUT",
        "Content-Type: multipart/mixed; boundary=\"IN\"",
        "",
        "--IN",
        "Content-Type: text/plain; charset=\"UTF-8\"",
        "Content-Transfer-Encoding: quoted-printable",
        "",
        string.Concat(Encoding.UTF8.GetBytes(kind + " de l'envoi " + numero + " (" + subject + ") : " + ok + " déclaration(s) acceptée(s) sur " + declarations + ".").Select(b => b < 128 && b != '=' ? ((char)b).ToString() : "=" + b.ToString("X2"))),
        "--IN",
        "Content-Type: application/edifact; name=" + numero + ".edi",
        "Content-Transfer-Encoding: base64",
        "Content-Disposition: attachment; filename=" + numero + ".edi",
        "",
        B64(edi),
        "--IN",
        "Content-Type: text/xml; name=avis.xml",
        "Content-Transfer-Encoding: base64",
        "Content-Disposition: attachment; filename=avis.xml",
        "",
        B64(avis.ToString()),
        "--IN--",
        "--OUT--",
        "",
      };
      return string.Join("\r\n", lines);
    }
  }

  public static class Program
  {
    /// <summary>JeDeclare [port] [user:password ...] (default 8089 and demo:demo), until Enter or end of input.</summary>
    public static int Main(string[] args)
    {
      var port = args.Length > 0 ? int.Parse(args[0]) : 8089;
      var accounts = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a[1]);
      if (accounts.Count == 0)
        accounts.Add("demo", "demo");
      var server = new Server(port, accounts);
      server.Start();
      Console.WriteLine("jedeclare: " + server.Url);
      if (Console.In.ReadLine() == null)
        Thread.Sleep(Timeout.Infinite);
      server.Stop();
      return 0;
    }
  }
}
