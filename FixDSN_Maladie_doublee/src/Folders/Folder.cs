/*
 * Represents one company folder identified by its .epa file. From that file's folder it takes the
 * last Paye.N subfolder and lists its declaration files. It drops files superseded by a
 * "_remplace" file and treats the last file in sorted order as the target. The constructor loads
 * the target once and sets IsValid. IsFixable then loads every other declaration and asks
 * FixEngine whether any needs fixing. Most properties recompute from disk on each access, so
 * repeated reads rescan the directories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FixDSN_Maladie_doublee.XSchema;
using System.IO;
using FixDSN_Maladie_doublee.Engine;
using System.Xml.Linq;

namespace FixDSN_Maladie_doublee.Folders
{
  public class Folder : IEquatable<Folder>
  {
    public string EPAPath { get; }

    public string RaisonSociale { get; }

    public bool IsValid { get; }

    /// <summary>
    /// Invalid folders short-circuit here, so no further declaration files are loaded.
    /// </summary>
    public bool IsFixable => IsValid ? RectifiableDSNs.Any((d) => FixEngine.NeedFix(d)) : false;

    public string FolderPath => Path.GetDirectoryName(EPAPath);

    public string[] ExercicesDir
    {
      get
      {
        if (string.IsNullOrWhiteSpace(FolderPath))
          return null;
        // The pattern is matched against the full path, and only direct subfolders are listed.
        return Directory.GetDirectories(FolderPath, "Paye.*", SearchOption.TopDirectoryOnly).Where((d) => Regex.IsMatch(d, @"Paye.(\d+)")).ToArray();
      }
    }

    /// <summary>
    /// Takes the exercise with the highest number.
    /// </summary>
    public string LastExercice => ExercicesDir.OrderBy((d) => long.Parse(Regex.Match(d, @"Paye.(\d+)").Groups[1].Value)).LastOrDefault();

    /// <summary>
    /// Last throws on an empty list, so the constructor checks the length before calling this.
    /// </summary>
    public string TargetDSNPath => DSNPaths.Last();

    /// <summary>
    /// For ...\Paye.2020\Bases NEODeS\DSN Mensuelle\x.neodesebp this gives
    /// ...\Paye.2020\Déclarations\DSN Mensuelle\x.dsn.
    /// </summary>
    public string TargetDeclaredPath => Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(TargetDSNPath))), "Déclarations", "DSN Mensuelle", Path.ChangeExtension(Path.GetFileNameWithoutExtension(TargetDSNPath), ".dsn"));

    public XDSN TargetDSN { get; }

    /// <summary>
    /// Leaves out the target and any file that fails to load, because a null load makes the ?? test
    /// true.
    /// </summary>
    public XDSN[] RectifiableDSNs => DSNPaths.Select((d) => new { p = d, x = XDSN.Load(d) }).Where((a) => !(a.x?.IsSameFile(TargetDSN) ?? true)).Select((a) => a.x).ToArray();

    static string DSNMensuelleDir(string exerciceDir) => string.IsNullOrWhiteSpace(exerciceDir) ? null : Path.Combine(exerciceDir, "Bases NEODeS", "DSN Mensuelle");

    public string[] DSNPaths
    {
      get
      {
        var dsnListDir = DSNMensuelleDir(LastExercice);
        if (!string.IsNullOrWhiteSpace(dsnListDir) && Directory.Exists(dsnListDir))
        {
          // The "_remplace" test and the later ordering ignore case; the paths keep theirs, so they
          // still name the files on a case-sensitive file system.
          var _paths = Directory.GetFiles(dsnListDir, "*.neodesebp", SearchOption.TopDirectoryOnly).ToList();

          for (var k = _paths.Count - 1; k >= 0; k--)
          {
            var fileName = Path.GetFileNameWithoutExtension(_paths[k]).ToLower();
            if (fileName.Contains("_remplace"))
            {
              // Every other file whose name contains this file's first nine characters is removed.
              // For example, "dsn202003_remplace" removes "dsn202003".
              var dsnName = fileName.Substring(0, 9);
              var otherfiles = _paths.Where((f) => Path.GetFileNameWithoutExtension(f).ToLower().Contains(dsnName) && Path.GetFileNameWithoutExtension(f).ToLower() != fileName).ToArray();
              if (otherfiles.Any())
              {
                foreach (var other in otherfiles)
                  _paths.Remove(other);
                // Removing files shifts the indices, so the scan restarts from the end of the
                // shortened list.
                k = _paths.Count - 1;
              }
            }
          }

          // Sorted by full path so that the last entry is the target declaration.
          return _paths.OrderBy((f) => f.ToLower()).ToArray();
        }
        else
          return new string[] { };
      }
    }

    public Folder(string epaPath) : this(epaPath, null) { }

    public Folder(string epaPath, string raisonSociale)
    {
      EPAPath = epaPath;
      RaisonSociale = raisonSociale;
      if (File.Exists(EPAPath) && DSNPaths.Length > 0)
      {
        TargetDSN = XDSN.Load(TargetDSNPath);
        // Valid only when there are at least two declarations (the target plus one to rectify),
        // the norme is supported, the engine version is at least 24.3.0, and the period year is
        // 2020. A null version compares as false.
        IsValid = ExercicesDir.Length > 0 && DSNPaths.Length > 1 && (TargetDSN?.IsSupportedNorme ?? false) && TargetDSN?.GenEngineVersion >= new Version(24, 3, 0) && TargetDSN?.MPD?.Year == 2020;
      }
      else
        IsValid = false;
      // The name comes from the given name first, then the target's emitter name, then the .epa
      // file name.
      if (string.IsNullOrWhiteSpace(RaisonSociale))
        RaisonSociale = TargetDSN?.RaisonSocialeEmetteur;
      if (string.IsNullOrWhiteSpace(RaisonSociale))
        RaisonSociale = Path.GetFileNameWithoutExtension(epaPath);
    }

    public override string ToString() => EPAPath;

    /// <summary>
    /// Paths are compared ignoring case; other must not be null.
    /// </summary>
    public bool Equals(Folder other) => string.Equals(EPAPath, other.EPAPath, StringComparison.InvariantCultureIgnoreCase);
  }
}
