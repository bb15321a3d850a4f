/*
 * Tests the DeclarationEDI client of the filing web service against a local JeDeclare.Server that
 * knows two accounts. The constructor starts the server and writes its address into the client
 * assembly's application settings. Each test files the small DSN below, then lists the available
 * acknowledgments, fetches them and reads them with ResponseUtils. The tests also check QEncode
 * header decoding, a handmade MIME answer and the enum codes sent to the service. The settings are
 * shared by the whole process, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using PRIVIVAN.CapitalAsset.Module.Common.Helpers;
using PRIVIVAN.EDI.WebService;
using PRIVIVAN.EDI.WebService.jedeclare;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EdiTests
{
  public class EdiTests : IDisposable
  {
    readonly JeDeclare.Server server;
    /// <summary>
    /// N4DS text with CRLF line endings, one rubrique per line, filed as-is by the tests.
    /// </summary>
    const string Dsn = "S10.G00.00.001,'PRIVIVAN Paie'\r\nS20.G00.05.001,'01'\r\nS20.G00.05.005,'01022020'\r\nS21.G00.06.001,'732829320'\r\nS21.G00.30.002,'LEFÈVRE'\r\nS20.G00.05.001,'01'\r\nS21.G00.06.001,'7328'\r\n";

    public EdiTests()
    {
      var port = FreePort.Get();
      server = new JeDeclare.Server(port, new Dictionary<string, string> { { "paie", "secret" }, { "autre", "secret" } });
      server.Start();
      // The service's address is an application setting: the host's configuration would give it.
      var settings = (ApplicationSettingsBase)typeof(DeclarationEDI).Assembly.GetType("PRIVIVAN.EDI.WebService.Properties.Settings").GetProperty("Default").GetValue(null);
      settings["DeclarationEDI_jedeclare_CommunicationV2Service"] = server.Url;
    }

    public void Dispose() => server.Stop();

    /// <summary>
    /// A WebProxy with no address sends requests directly.
    /// </summary>
    static DeclarationEDI Client(string user = "paie", string password = "secret") => new DeclarationEDI(user, password, "Tests", new WebProxy());

    [Fact]
    public void FilingGivesANumberAndARefusalGivesItsCodeAndMessage()
    {
      var edi = Client();
      Assert.True(edi.DeposeInterchange(Dsn, "dsn202002.dsn", DeclarationEDI.TypeProcedure.Dsn));
      // The stub numbers the filing 100001, and LastError is an empty string after a success.
      Assert.Equal("100001", edi.DeposeResponse.numero);
      Assert.Equal(string.Empty, edi.LastError);

      var refused = Client(password: "faux");
      // A wrong password gives code 06 and its message, and empty content gives code 02. The same
      // client is reused after its success.
      Assert.False(refused.DeposeInterchange(Dsn, "x", DeclarationEDI.TypeProcedure.Dsn));
      Assert.Equal("06", refused.LastError);
      Assert.Equal("L'authentification a échoué.", refused.LastErrorMessage);
      Assert.False(edi.DeposeInterchange("", "vide", DeclarationEDI.TypeProcedure.Dsn));
      Assert.Equal("02", edi.LastError);
    }

    [Fact]
    public void TheAvailableAcknowledgmentsAreListedByStatusAndDates()
    {
      var edi = Client();
      edi.DeposeInterchange(Dsn, "dsn", DeclarationEDI.TypeProcedure.Dsn);
      Assert.True(edi.ListeDisponibilite(DeclarationEDI.StatutPiece.New, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.All));
      // One filing makes three pieces available, of types 00, 01 and 02.
      Assert.Equal(new[] { "00 100001", "01 100001", "02 100001" }, edi.ListeResponse.listeInfo.Select(i => i.typeDePiece + " " + i.numero));
      // The AcsAndArs list keeps types 01 and 02 only. A date range ending yesterday finds
      // nothing, and the other account never sees this account's pieces.
      Assert.True(edi.ListeDisponibilite(DeclarationEDI.StatutPiece.New, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.AcsAndArs, DateTime.Today, DateTime.Today));
      Assert.Equal(new[] { "01", "02" }, edi.ListeResponse.listeInfo.Select(i => i.typeDePiece));
      Assert.True(edi.ListeDisponibilite(DeclarationEDI.StatutPiece.All, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.All, DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-1)));
      Assert.Empty(edi.ListeResponse.listeInfo);
      var other = Client("autre");
      Assert.True(other.ListeDisponibilite(DeclarationEDI.StatutPiece.All, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.All));
      Assert.Empty(other.ListeResponse.listeInfo);
    }

    [Fact]
    public void AnAcknowledgmentIsFetchedAndRead()
    {
      var edi = Client();
      var filed = DateTime.Now;
      edi.DeposeInterchange(Dsn, "dsn202002.dsn", DeclarationEDI.TypeProcedure.Dsn);
      edi.ListeDisponibilite(DeclarationEDI.StatutPiece.New, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.Acs);
      // The Acs list holds exactly one piece, else Single throws. The attachment is then read with
      // ResponseUtils.
      Assert.True(edi.DemandeAccuse(edi.ListeResponse.listeInfo.Single()));
      var acs = new ResponseUtils(edi.AccuseResponse.pieceJointe, true);
      Assert.Equal("Avis de conformité 100001", acs.MessageSubject);
      Assert.Equal(ResponseUtils.eReturns.Ok, acs.ObjectStatus);
      Assert.Equal(ResponseUtils.eReturns.Partial, acs.FaultStatus);
      Assert.Equal("100001", acs.AdsNumber);
      Assert.Equal("https://127.0.0.1/suivi?numero=100001", acs.DeepLink);
      Assert.Equal("100001", acs.RofNumber);
      Assert.True(acs.IsRofValid);
      Assert.Contains("1 déclaration(s) acceptée(s) sur 2", acs.MessageBody);
      // The acknowledgment date must lie between the filing and now, with one second of margin on
      // each side.
      Assert.InRange(acs.Date, filed.AddSeconds(-1), DateTime.Now.AddSeconds(1));

      // A piece can also be fetched by number and type. Here the ARS is also only partly accepted.
      Assert.True(edi.DemandeAccuse("100001", DeclarationEDI.TypePiece.Ars));
      var ars = new ResponseUtils(edi.AccuseResponse.pieceJointe, true);
      Assert.Equal(ResponseUtils.eReturns.Partial, ars.FaultStatus);
      Assert.True(ResponseUtils.IsSameType("02", DeclarationEDI.TypePiece.Ars));

      // An unknown number gives code 07. A number of another account is refused with its own
      // message.
      Assert.False(edi.DemandeAccuse("999999", DeclarationEDI.TypePiece.Ads));
      Assert.Equal("07", edi.LastError);
      var other = Client("autre");
      Assert.False(other.DemandeAccuse("100001", DeclarationEDI.TypePiece.Ads));
      Assert.Equal("Ce numéro n'appartient pas au compte.", other.LastErrorMessage);
      // Q and B encoded words decode in either letter case. Invalid base64 or a missing closing ?=
      // returns the input unchanged.
      Assert.Equal("Accusé de dépôt", QEncode.Decode("=?UTF-8?Q?Accus=C3=A9_de_d=C3=A9p=C3=B4t?="));
      Assert.Equal("Accusé de dépôt", QEncode.Decode("=?utf-8?q?Accus=C3=A9_de_d=C3=A9p=C3=B4t?="));
      Assert.Equal("dsn_202002.dsn", QEncode.Decode("=?ISO-8859-15?B?" + Convert.ToBase64String(Encoding.ASCII.GetBytes("dsn_202002.dsn")) + "?="));
      Assert.Equal("=?UTF-8?B?pas de la base 64?=", QEncode.Decode("=?UTF-8?B?pas de la base 64?="));
      Assert.Equal("=?UTF-8?Q?sans_fin", QEncode.Decode("=?UTF-8?Q?sans_fin"));
    }

    [Fact]
    public void AHandMadeAnswerWithRefusedDeclarationsReadsAsAFault()
    {
      string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
      // Builds an outer multipart (OUT) wrapping an inner one (IN) that holds a text body, an
      // EDIFACT attachment and an XML notice. ediHeader adds header lines to the EDI part, and
      // link inserts a lienProfond element.
      string Mime(string bodyEncoding, string body, string ediHeader, string link) => string.Join("\r\n", "Date: Mon, 02 Mar 2020 10:15:00 +0100 (CET)", "Subject: Avis", "MIME-Version: 1.0", "Content-Type: multipart/mixed; boundary=\"OUT\"", "",
        "--OUT", "Content-Type: multipart/mixed; boundary=\"IN\"", "", "--IN", "Content-Type: text/plain; charset=\"UTF-8\"", "Content-Transfer-Encoding: " + bodyEncoding, "", body,
        "--IN", "Content-Type: application/edifact; name=a.edi", "Content-Transfer-Encoding: base64", "Content-Disposition: attachment; filename=a.edi" + ediHeader, "", B64("NAD+DT+X'RFF+ACD:INCONN'"),
        "--IN", "Content-Type: text/xml; name=avis.xml", "Content-Transfer-Encoding: base64", "Content-Disposition: attachment; filename=avis.xml", "",
        B64("<avisConformiteSigne>" + link + "<nbDecl>2</nbDecl><nbDeclOk>0</nbDeclOk><nbDeclKo>2</nbDeclKo></avisConformiteSigne>"), "--IN--", "--OUT--", "");
      var response = new ResponseUtils(Mime("quoted-printable", "Refus", "", ""));
      // The notice counts 0 declarations accepted out of 2, which reads as Fault. The reference
      // comes from the RFF+ACD segment, and the date from the Date header.
      Assert.Equal(ResponseUtils.eReturns.Fault, response.FaultStatus);
      Assert.Equal("INCONN", response.RofNumber);
      Assert.False(response.IsRofValid);
      Assert.Equal(new DateTime(2020, 3, 2), response.Date.Date);

      // The body is now base64, and the decoded text keeps trailing line breaks. The extra
      // Content-ID header shows up at the start of EdiFile, and &amp; in the link is unescaped.
      var other = new ResponseUtils(Mime("base64", B64("Refusée"), "\r\nContent-ID: <a>", "<lienProfond>https://x/suivi?a=1&amp;b=2</lienProfond>"));
      Assert.Equal("Refusée", other.MessageBody.TrimEnd());
      Assert.StartsWith("Content-ID: <a>", other.EdiFile);
      Assert.Equal("https://x/suivi?a=1&b=2", other.DeepLink);
    }

    [Fact]
    public void EnumsGiveTheCodesSentToTheService()
    {
      // GetEnumLabelValue returns the code sent to the service. eReturns.Ok has a string value but
      // no label.
      Assert.Equal("CAMPAGNE", DeclarationEDI.TypeProcedure.Campagne.GetEnumLabelValue());
      Assert.Equal("03", DeclarationEDI.TypePiece.Rcp.GetEnumLabelValue());
      Assert.True(EnumHelper.HasEnumLabel(DeclarationEDI.TypeListe.AllExceptAds));
      Assert.Equal("Ok", EnumHelper.GetEnumStringValue(ResponseUtils.eReturns.Ok));
      Assert.False(EnumHelper.HasEnumLabel(ResponseUtils.eReturns.Ok));
    }
  }
}
