/*
 * Starts the external declaration editor on one file. It passes the normes folder, the file's own
 * folder as the database folder, and the licence number and web key taken from Licence. Nothing is
 * launched when either path is blank.
 */
using System.Diagnostics;
using System.IO;

namespace FixDSN_Maladie_doublee.Utilities
{
  public static class EditeurN4DS
  {
    public static void Run(string dsnPathName)
    {
      var editeurN4DS = SpecialPRIVIVANPath.EditeurDeclarations;
      var normesPath = SpecialPRIVIVANPath.Normes;
      if (!string.IsNullOrWhiteSpace(editeurN4DS) && !string.IsNullOrWhiteSpace(normesPath))
      {
        var version = string.Empty;
        version = $"/version:Embedded ";

        // A missing licence number is sent as 0 and a missing web key as empty text.
        var arg = $"\"{dsnPathName}\" {version}/protection:ModifyNotDeclare \"/normesdir:{normesPath}\" \"/databasesdir:{Path.GetDirectoryName(dsnPathName)}\" \"/licence:{Licence.Number ?? 0}\" \"/webkey:{Licence.WebKey ?? string.Empty}\"";
        try
        {
          // A Win32Exception, for example when the executable is not found, is swallowed, so a
          // failed launch is silent.
          Process.Start(editeurN4DS, arg);
        }
        catch (System.ComponentModel.Win32Exception)
        {
        }
      }
    }
  }
}
