/*
 * Gathers fixable folders keyed by .epa path, ignoring case, from two sources. The first is every
 * .epa file under the user folders root. The second is each subkey of a per-user registry key,
 * which gives a path and a name. Add keeps only fixable folders and rejects paths already present.
 * A folder found by both sources therefore keeps its first instance, taken from the directory scan
 * without the registry name. Each Folder scans disk and loads declarations, so Load can take time.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using FixDSN_Maladie_doublee.Utilities;

namespace FixDSN_Maladie_doublee.Folders
{
  public class FolderCollection : IEnumerable<Folder>
  {
    Dictionary<string, Folder> _folders = new Dictionary<string, Folder>(StringComparer.InvariantCultureIgnoreCase);

    public IEnumerator<Folder> GetEnumerator() => _folders.Values.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _folders.Values.GetEnumerator();

    public void Load()
    {
      // chargement des dossiers stockés dans le répertoire utilisateur
      var rootPath = SpecialPRIVIVANPath.FoldersUser;
      if (!string.IsNullOrWhiteSpace(rootPath))
      {
        // Searches all subdirectories, so folders at any depth are found.
        foreach (var path in Directory.GetFiles(rootPath, "*.epa", SearchOption.AllDirectories))
          Add(new Folder(path));
      }

      // chargement des dossiers stockés dans les fichiers MRU
      using (RegistryKey key0 = Registry.CurrentUser.OpenSubKey(@"Software\PRIVIVAN\FoldersMRU\Paye"))
      {
        foreach (var key in key0?.GetSubKeyNames() ?? new string[0])
        {
          using (RegistryKey mru = key0.OpenSubKey(key))
          {
            var path = (string)mru?.GetValue("Path");
            var name = (string)mru?.GetValue("Name");
            // Subkeys without a Path value are skipped.
            if (!string.IsNullOrWhiteSpace(path))
              Add(new Folder(path, name));
          }
        }
      }
    }

    internal bool Add(Folder folder)
    {
      // IsFixable is evaluated first, so even a duplicate path is fully scanned before it is
      // rejected.
      if (folder.IsFixable && !_folders.ContainsKey(folder.EPAPath))
      {
        _folders.Add(folder.EPAPath, folder);
        return true;
      }
      return false;
    }
  }
}
