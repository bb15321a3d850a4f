// Files a declaration's N4DS text with the filing service, lists the acknowledgments, fetches each
// one and prints what ResponseUtils reads from it, then a few enum labels.
//   EdiClient <declaration.dsn> [user] [password]   (the service's address is in EdiClient.exe.config)
using System;
using System.IO;
using System.Net;
using System.Text;
using PRIVIVAN.CapitalAsset.Module.Common.Helpers;
using PRIVIVAN.EDI.WebService;
using PRIVIVAN.EDI.WebService.jedeclare;

namespace EdiClient
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      if (args.Length < 1)
      {
        Console.Error.WriteLine("usage: EdiClient <declaration.dsn> [user] [password]");
        return 2;
      }
      // User and password default to "demo" when not given. A default WebProxy is passed along
      // with the application name and version.
      var edi = new DeclarationEDI(args.Length > 1 ? args[1] : "demo", args.Length > 2 ? args[2] : "demo", "EdiClient", new WebProxy(), "1.0");
      // The declaration is read as ISO-8859-1, so each byte maps to one character, accented ones
      // included.
      var contents = File.ReadAllText(args[0], Encoding.GetEncoding("ISO-8859-1"));
      // A false result means the filing was refused. LastError and LastErrorMessage carry the
      // reason, and the program exits with 1.
      if (!edi.DeposeInterchange(contents, Path.GetFileName(args[0]), DeclarationEDI.TypeProcedure.Dsn))
      {
        Console.WriteLine("Dépôt refusé : " + edi.LastError + " " + edi.LastErrorMessage);
        return 1;
      }
      Console.WriteLine("Dépôt : numéro " + edi.DeposeResponse.numero);

      // Both dates are today, so only pieces made available today are asked for. A failure is
      // printed, but the loop below still runs on whatever listeInfo holds, or on nothing if it is
      // null.
      if (!edi.ListeDisponibilite(DeclarationEDI.StatutPiece.New, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.All, DateTime.Today, DateTime.Today))
        Console.WriteLine("Liste refusée : " + edi.LastError + " " + edi.LastErrorMessage);
      foreach (var info in edi.ListeResponse.listeInfo ?? new InfoListe[0])
      {
        // A refused acknowledgment is reported and skipped, and the remaining ones are still
        // fetched.
        if (!edi.DemandeAccuse(info))
        {
          Console.WriteLine("Accusé " + info.numero + " refusé : " + edi.LastErrorMessage);
          continue;
        }
        var response = new ResponseUtils(edi.AccuseResponse.pieceJointe, true);
        Console.WriteLine($"Accusé {info.typeDePiece} {info.numero} : {response.MessageSubject} | {response.Date:dd/MM/yyyy HH:mm} | {response.ObjectStatus}/{response.FaultStatus} | ADS {response.AdsNumber} | {response.DeepLink} | ROF {response.RofNumber} ({(response.IsRofValid ? "valide" : "invalide")}) | sans retour {response.DeclartionWithoutReturns}");
        Console.WriteLine("  " + response.MessageBody?.Trim());
      }
      // Lists again without dates to count what is still marked new. The count is 0 when listeInfo
      // is null.
      edi.ListeDisponibilite(DeclarationEDI.StatutPiece.New, DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeListe.All);
      Console.WriteLine("Restant à lire : " + (edi.ListeResponse.listeInfo?.Length ?? 0));

      // Values of different enum types are boxed as Enum so one loop prints each one's type, name,
      // label and whether a label exists.
      foreach (Enum value in new Enum[] { DeclarationEDI.TypeProcedure.Dsn, DeclarationEDI.TypeProcedure.Campagne, DeclarationEDI.TypePiece.Ars, DeclarationEDI.TypeListe.AcsAndArs })
        Console.WriteLine($"{value.GetType().Name}.{value} : {value.GetEnumLabelValue()} ({EnumHelper.HasEnumLabel(value)})");
      return 0;
    }
  }
}
