/*
 * Resolves install and data folders. The executable path is read from the local machine registry,
 * first from the 32-bit view under WOW6432Node and then from the native view. Most other folders
 * are derived from it. RegistryPath lets a Paths.ini file beside the executable override a folder,
 * resolving the entry against the executable's folder, and otherwise returns the given default.
 * Nothing is cached: every property reads the registry and disk again.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace FixDSN_Maladie_doublee.Utilities
{
  public static class SpecialPRIVIVANPath
  {
    public static string GetWinPayeExe(string version)
    {
      string exePathName = null;
      using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey($@"SOFTWARE\WOW6432Node\PRIVIVAN\Applications\533E0D04-BF7B-489d-9A6F-11BC88227E1F\{version}"))
        exePathName = (string)key?.GetValue("Path");

      // An empty Path value also falls through to the native registry view.
      if (string.IsNullOrWhiteSpace(exePathName))
      {
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\PRIVIVAN\Applications\533E0D04-BF7B-489d-9A6F-11BC88227E1F\{version}"))
          return (string)key?.GetValue("Path");
      }
      else
        return exePathName;
    }

    /// <summary>
    /// Retourne le chemin d'accès à l'exécutable WinPaye
    /// </summary>
    public static string WinPayeExe => GetWinPayeExe("24.3");

    /// <summary>
    /// A fixed location under CommonApplicationData, not read from the registry.
    /// </summary>
    public static string LicenceXml => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVIVAN", "Paie", "Licence.xml");

    /// <summary>
    /// Chemin d'accès du répertoire des normes utilisé pour gérer les déclarations DSN dans WinPaye
    /// </summary>
    public static string Normes => string.IsNullOrWhiteSpace(WinPayeExe) ? null : Path.Combine(Path.GetDirectoryName(WinPayeExe), "Normes");

    /// <summary>
    /// With the executable at C:\App\x.exe and no ini entry, this gives
    /// C:\App\EditeurDeclarations\EditeurN4DS.exe; without the executable path, null.
    /// </summary>
    public static string EditeurDeclarations => string.IsNullOrWhiteSpace(WinPayeExe) ? null : Path.Combine(RegistryPath("Declarations.Editeur", Path.Combine(Path.GetDirectoryName(WinPayeExe), "EditeurDeclarations")), "EditeurN4DS.exe");

    public static string Share => RegistryPath("Share", Path.Combine(DocumentsRoot, "Partage"));

    /// <summary>
    /// Each default is built from the folder above: user folders default to Share\Dossiers, and
    /// Share defaults to DocumentsRoot\Partage.
    /// </summary>
    public static string FoldersUser => RegistryPath("FoldersUser", Path.Combine(Share, "Dossiers"));

    public static string DocumentsRoot => Path.Combine(RootValue(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)), "PRIVIVAN");
    /// <summary>
    /// Falls back to c:\ when the common documents folder cannot be found.
    /// </summary>
    static string RootValue(string rootValue) => string.IsNullOrWhiteSpace(rootValue) ? $@"c:\" : rootValue;

    public static string RegistryPath(string id, string def)
    {
      var value = WinPayeExe;
      if (!string.IsNullOrWhiteSpace(value))
      {
        var pathsIni = Path.Combine(Path.GetDirectoryName(value), "Paths.ini");
        if (File.Exists(pathsIni))
        {
          var iniFile = new IniFile(pathsIni);
          if (iniFile.KeyExists(id, "Paths"))
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(value), iniFile.Read(id, "Paths")));
        }
      }

      return def;
    }
  }
}
