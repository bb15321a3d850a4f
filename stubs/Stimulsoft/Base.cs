// Stand-in for Stimulsoft.Base: services registry, localization, exception display, service bitmaps.
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base
{
  /// <summary>The services the host has registered (database types, adapters).</summary>
  public static class StiConfig
  {
    public static List<object> Services { get; } = new List<object>();
  }

  /// <summary>Shows an exception to the user; here on the error output.</summary>
  public static class StiExceptionProvider
  {
    public static void Show(Exception exception) => Console.Error.WriteLine(exception.Message);
  }

  namespace Localization
  {
    /// <summary>The host's texts by category and key; an unknown key gives the key itself.</summary>
    public static class StiLocalization
    {
      static readonly Dictionary<string, string> texts = new Dictionary<string, string>
      {
        { "Database.DatabaseSQLite", "SQLite" },
        { "Adapters.AdapterSQLiteConnection", "Connexion SQLite" },
        { "FormDatabaseEdit.SQLiteNew", "Nouvelle connexion SQLite" },
        { "FormDatabaseEdit.SQLiteEdit", "Modifier la connexion SQLite" },
        { "PropertyMain.Parameter", "Paramètre" },
        { "DesignerFx.ConnectionSuccessfull", "Connexion réussie" },
        { "DesignerFx.ConnectionError", "Erreur de connexion" },
        { "QueryBuilder.NoConnectionObject", "La propriété {0} n'est pas renseignée" },
      };

      public static string Get(string category, string key) => texts.TryGetValue(category + "." + key, out var text) ? text : key;
    }
  }

  namespace Services
  {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiServiceBitmapAttribute : Attribute
    {
      public StiServiceBitmapAttribute(Type type, string bitmapName) { Type = type; BitmapName = bitmapName; }
      public Type Type { get; }
      public string BitmapName { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiServiceCategoryBitmapAttribute : Attribute
    {
      public StiServiceCategoryBitmapAttribute(Type type, string bitmapName) { Type = type; BitmapName = bitmapName; }
      public Type Type { get; }
      public string BitmapName { get; }
    }
  }
}

namespace Stimulsoft.Report
{
  /// <summary>The host's log of the exceptions its services met.</summary>
  public static class StiLogService
  {
    public static List<string> Entries { get; } = new List<string>();

    public static void Write(Type type, Exception exception) => Entries.Add(type.Name + ": " + exception.Message);
  }

  public static class StiOptions
  {
    public static class Engine
    {
      public static bool HideExceptions = false;
      public static bool HideMessages = false;
    }

    public static class Dictionary
    {
      public static int QueryBuilderConnectTimeout = 30;
    }
  }
}
