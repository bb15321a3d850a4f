// Stand-in for Stimulsoft.Database, the designer's query builder: syntax providers, qualified names,
// the metadata container that the fetchers fill from a connection's schema tables, and the metadata
// provider base class.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
  public class BaseSyntaxProvider
  {
    public virtual bool IsSupportSchemas() => true;
  }

  /// <summary>MySQL's syntax: names in back quotes, databases instead of schemas.</summary>
  public class MySQLSyntaxProvider : BaseSyntaxProvider
  {
    public override bool IsSupportSchemas() => false;
  }

  public class SQLQualifiedName
  {
    readonly List<string> names = new List<string>();

    public SQLQualifiedName(BaseSyntaxProvider syntaxProvider) { SyntaxProvider = syntaxProvider; }

    public BaseSyntaxProvider SyntaxProvider { get; }

    public void AddName(string name, bool quoted) => names.Add(name);

    public override string ToString() => string.Join(".", names);
  }

  /// <summary>Restricts the objects loaded to the names listed; an empty filter keeps everything.</summary>
  public class MetadataFilter
  {
    public List<string> ObjectNames { get; } = new List<string>();

    public bool Accepts(string name) => ObjectNames.Count == 0 || ObjectNames.Contains(name, StringComparer.OrdinalIgnoreCase);
  }

  public class MetadataObject
  {
    public string Database { get; set; }
    public string Schema { get; set; }
    public string Name { get; set; }
    public bool IsSystem { get; set; }
    public List<string> Fields { get; } = new List<string>();
  }

  public class MetadataTable : MetadataObject { }

  public class MetadataView : MetadataObject { }

  /// <summary>A foreign key: the table holding it and its fields, the referenced table and its fields.</summary>
  public class MetadataRelation
  {
    public string Table { get; set; }
    public string ReferencedTable { get; set; }
    public List<string> Fields { get; } = new List<string>();
    public List<string> ReferencedFields { get; } = new List<string>();
  }

  public class MetadataContainer
  {
    public List<MetadataObject> Objects { get; } = new List<MetadataObject>();
    public List<MetadataRelation> Relations { get; } = new List<MetadataRelation>();
  }

  /// <summary>Turns a schema table (one row an object) into the container's tables and views.</summary>
  public class MetadataObjectFetcherFromDatatable
  {
    readonly BaseMetadataProvider provider;

    public MetadataObjectFetcherFromDatatable(BaseSyntaxProvider syntaxProvider, BaseMetadataProvider metadataProvider) { provider = metadataProvider; }

    public string SchemaFieldName { get; set; }
    public string NameFieldName { get; set; }
    public string TypeFieldName { get; set; }
    public string[] TableType { get; set; }
    public string[] SystemTableType { get; set; }
    public DataTable Datatable { get; set; }
    public Type DefaultObjectClass { get; set; } = typeof(MetadataTable);

    public void LoadMetadata(MetadataFilter filter, MetadataContainer container, SQLQualifiedName database)
    {
      foreach (DataRow row in Datatable.Rows)
      {
        var name = row[NameFieldName].ToString();
        if (filter != null && !filter.Accepts(name))
          continue;
        MetadataObject item;
        var type = TypeFieldName == null ? null : row[TypeFieldName].ToString();
        if (type == null)
          item = (MetadataObject)Activator.CreateInstance(DefaultObjectClass);
        else if (TableType != null && TableType.Contains(type))
          item = new MetadataTable();
        else if (SystemTableType != null && SystemTableType.Contains(type))
          item = new MetadataTable { IsSystem = true };
        else
          continue;
        item.Database = database?.ToString();
        item.Schema = SchemaFieldName == null ? null : row[SchemaFieldName].ToString();
        item.Name = name;
        item.Fields.AddRange(provider.GetFieldNames(name));
        container.Objects.Add(item);
      }
    }
  }

  /// <summary>Turns a foreign-key schema table (one row a key column) into the container's relations.</summary>
  public class MetadataRelationsFetcherFromDatatable
  {
    public MetadataRelationsFetcherFromDatatable(BaseSyntaxProvider syntaxProvider, BaseMetadataProvider metadataProvider) { }

    public string PkSchemaFieldName { get; set; }
    public string FkSchemaFieldName { get; set; }
    public string PkDatabaseFieldName { get; set; }
    public string FkDatabaseFieldName { get; set; }
    public string PkNameFieldName { get; set; }
    public string PkFieldName { get; set; }
    public string FkNameFieldName { get; set; }
    public string FkFieldName { get; set; }
    public string OrdinalFieldName { get; set; }
    public DataTable Datatable { get; set; }

    public void LoadMetadata(MetadataFilter filter, MetadataContainer container, SQLQualifiedName database)
    {
      // Rows come key by key, in column order: a new key starts where the pair of tables changes or the ordinal starts again.
      MetadataRelation relation = null;
      var ordinal = 0;
      foreach (var row in Datatable.Rows.Cast<DataRow>().Where(r => filter == null || filter.Accepts(r[PkNameFieldName].ToString())))
      {
        var table = row[PkNameFieldName].ToString();
        var referenced = row[FkNameFieldName].ToString();
        var next = Convert.ToInt32(row[OrdinalFieldName]);
        if (relation == null || relation.Table != table || relation.ReferencedTable != referenced || next <= ordinal)
        {
          relation = new MetadataRelation { Table = table, ReferencedTable = referenced };
          container.Relations.Add(relation);
        }
        ordinal = next;
        relation.Fields.Add(row[PkFieldName].ToString());
        relation.ReferencedFields.Add(row[FkFieldName].ToString());
      }
    }
  }

  public class QueryParameter
  {
    public string FullName { get; set; }
    public DbType DataType { get; set; }
  }

  public class QueryBuilder
  {
    public string SQL { get; set; }
    public List<QueryParameter> Parameters { get; } = new List<QueryParameter>();
  }

  /// <summary>Asks the user for the value of each parameter of a command.</summary>
  public class QueryParametersForm : Form
  {
    public QueryParametersForm(List<QueryParameter> parameters, IDbCommand command)
    {
      var boxes = new List<TextBox>();
      foreach (IDataParameter parameter in command.Parameters)
      {
        var box = new TextBox { Name = parameter.ParameterName, Dock = DockStyle.Top };
        boxes.Add(box);
        Controls.Add(box);
        Controls.Add(new Label { Text = parameter.ParameterName, Dock = DockStyle.Top });
      }
      var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
      Controls.Add(ok);
      AcceptButton = ok;
      FormClosing += (s, e) =>
      {
        for (int i = 0; i < boxes.Count; i++)
          ((IDataParameter)command.Parameters[i]).Value = boxes[i].Text;
      };
    }
  }

  /// <summary>A query builder's access to a database's metadata through its connection.</summary>
  public abstract class BaseMetadataProvider
  {
    protected object internalConnection;
    readonly List<object> internalObjects = new List<object>();

    protected BaseMetadataProvider(IDbConnection connection) { internalConnection = connection; }

    public virtual string ServiceName => GetType().Name;

    public virtual bool IsConnected
    {
      get => false;
      set { if (value) Connect(); else Disconnect(); }
    }

    public virtual bool IsCanCreateInternalConnection => false;

    public void Connect() => DoConnect();

    public void Disconnect() => DoDisconnect();

    protected virtual void DoConnect() { }

    protected virtual void DoDisconnect() { }

    protected virtual void CheckConnectionSet() { }

    public IDataReader ExecSQL(string sql, bool schemaOnly) => PrepareSQLDatasetInternal(sql, schemaOnly);

    public void ExecSQL(string sql) => ExecSQLInternal(sql);

    protected abstract IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly);

    protected abstract void ExecSQLInternal(string sql);

    public virtual SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider syntaxProvider) => null;

    public virtual void LoadMetadataObjects(BaseSyntaxProvider syntaxProvider, MetadataFilter filter, MetadataContainer container, SQLQualifiedName database) { }

    public virtual void LoadMetadataRelations(BaseSyntaxProvider syntaxProvider, MetadataFilter filter, MetadataContainer container, SQLQualifiedName database) { }

    /// <summary>The fields of a table or view, from the schema of a query on it.</summary>
    public IEnumerable<string> GetFieldNames(string objectName)
    {
      using (var reader = ExecSQL("SELECT * FROM \"" + objectName.Replace("\"", "\"\"") + "\"", true))
      {
        var schema = reader.GetSchemaTable();
        return schema.Rows.Cast<DataRow>().Select(r => r["ColumnName"].ToString()).ToList();
      }
    }

    public virtual void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView) { }

    public virtual void CreateAndBindInternalConnectionObj() => internalObjects.Clear();

    public void AddInternalConnectionObject(object connection) => internalObjects.Add(connection);
  }

  namespace Helpers
  {
    /// <summary>The metadata providers the query builder offers.</summary>
    public static class MetadataProviderList
    {
      public static List<Type> Providers { get; } = new List<Type>();

      public static void RegisterMetadataProvider(Type type)
      {
        if (!Providers.Contains(type))
          Providers.Add(type);
      }
    }
  }
}
