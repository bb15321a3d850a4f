/*
 * Reads the keys of an ini file: "[Section]" lines open a section and "key=value" lines give its
 * values. Section and key names ignore case; lines starting with ';' or '#' are comments.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FixDSN_Maladie_doublee.Utilities
{
  public class IniFile
  {
    readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

    public IniFile(string path)
    {
      Dictionary<string, string> section = null;
      foreach (var raw in File.ReadAllLines(path))
      {
        var line = raw.Trim();
        if (line.StartsWith("[") && line.EndsWith("]"))
        {
          var name = line.Substring(1, line.Length - 2).Trim();
          if (!_sections.TryGetValue(name, out section))
            _sections.Add(name, section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase));
        }
        else if (section != null && line.Length > 0 && line[0] != ';' && line[0] != '#' && line.Contains("="))
        {
          var equal = line.IndexOf('=');
          section[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
        }
      }
    }

    public bool KeyExists(string key, string section) => _sections.TryGetValue(section, out var values) && values.ContainsKey(key);

    public string Read(string key, string section) => KeyExists(key, section) ? _sections[section][key] : string.Empty;
  }
}
