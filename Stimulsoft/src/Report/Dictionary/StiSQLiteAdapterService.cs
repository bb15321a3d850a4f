/*
 * Connects report data sources to SQLite through System.Data.SQLite. CreateConnectionInDataStore
 * puts an unopened SQLiteConnection into the dictionary's data store under the database name.
 * ConnectDataSourceToData later finds that entry by the source's NameInSource, builds a
 * SQLiteDataAdapter over the source's SqlCommand, registers its parameters and fills the source's
 * DataTable. GetColumnsFromData runs the same kind of query once to read column names and types,
 * and TestConnection only opens and closes a throwaway connection. Parameter types are stored as
 * TypeAffinity integers, the enum StiSQLiteSource reports for its parameters.
 */
using System.Collections;
using System.Data;

namespace Stimulsoft.Report.Dictionary
{
    #region StiSQLiteAdapterService
    /// <summary>
    /// Describes the service for databases of the SQLite type.
    /// </summary>
    public class StiSQLiteAdapterService : StiSqlAdapterService
    {
        #region Properties
        /// <summary>
        /// Gets a type of service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                // The display name comes from the localization table, so it follows the UI
                // language.
                return Base.Localization.StiLocalization.Get("Adapters", "AdapterSQLiteConnection");
            }
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Generate data columns for specified data type
        /// </summary>
        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            // This collection is returned as is, possibly empty, whenever the conditions below
            // fail or an exception is caught.
            StiDataColumnsCollection columns = new StiDataColumnsCollection();
            StiSqlSource sqlSource = dataSource as StiSqlSource;

            try
            {
                // Only SQL sources with a non-empty command over a SQLiteConnection are inspected;
                // a null or empty SqlCommand, for example, goes straight to returning an empty
                // collection.
                if (
                    sqlSource.SqlCommand != null &&
                    sqlSource.SqlCommand.Length > 0 &&
                    data.Data is System.Data.SQLite.SQLiteConnection)
                {
                    System.Data.SQLite.SQLiteConnection connection = data.Data as System.Data.SQLite.SQLiteConnection;
                    // OpenConnection gets the data entry and dictionary along with the connection;
                    // the connection is closed again below once the columns have been read.
                    OpenConnection(connection, data, dataSource.Dictionary);

                    using (var adapter = new System.Data.SQLite.SQLiteDataAdapter(sqlSource.SqlCommand, connection))
                    {
                        var dt = new DataTable();
                        dt.TableName = dataSource.Name;

                        // Columns come from a full Fill rather than a schema-only read, so the
                        // whole query result is loaded just to learn the column names, captions
                        // and types.
                        adapter.SelectCommand.Prepare();
                        adapter.Fill(dt);

                        foreach (DataColumn dtcColumn in dt.Columns)
                        {
                            // Each DataColumn's name, caption and .NET type become one
                            // StiDataColumn, in the order of the result set.
                            columns.Add(new StiDataColumn(dtcColumn.ColumnName, dtcColumn.Caption, dtcColumn.DataType));
                        }
                        dt.Dispose();
                    }
                    connection.Close();
                }
            }
            catch (System.Exception e)
            {
                // Errors are only logged, so the caller gets a partial or empty collection instead
                // of an exception.
                StiLogService.Write(this.GetType(), e);
            }

            return columns;
        }

        /// <summary>
        /// Sets names for specified data source and report object.
        /// </summary>
        /// <param name="data">String describing simply data.</param>
        /// <param name="dataSource">Describes data source to bound</param>
        public override void SetDataSourceNames(StiData data, StiDataSource dataSource)
        {
            base.SetDataSourceNames(data, dataSource);
            // The names set by the base call are overwritten, so every source set up by this
            // adapter starts with SQLiteSource as both Name and Alias.
            dataSource.Name = "SQLiteSource";
            dataSource.Alias = "SQLiteSource";
        }
        /// <summary>
        /// Gets type of the StiDataSource supported by this adapter.
        /// </summary>
        /// <returns>Type of the StiDataSource supported by this adapter.</returns>
        public override System.Type GetDataSourceType()
        {
            return typeof(StiSQLiteSource);
        }

        /// <summary>
        /// Gets types of data supported by this adapter.
        /// </summary>
        /// <returns>Types of data supported by this adapter.</returns>
        public override System.Type[] GetDataTypes()
        {
            // Data store entries this adapter accepts are SQLiteConnection objects;
            // GetColumnsFromData and ConnectDataSourceToData test for the same type.
            return new System.Type[] { typeof(System.Data.SQLite.SQLiteConnection) };
        }

        /// <summary>
        /// Connect current StiDataSource object to specified dictionary.
        /// </summary>
        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            // Existing data is released first, so calling this again rebinds the source from
            // scratch.
            dataSource.Disconnect();
            // With loadData false the source just gets an empty table and no connection is
            // touched.
            if (!loadData)
            {
                dataSource.DataTable = new DataTable();
                return;
            }
            var sqlSource = dataSource as StiSqlSource;

            // The enumerator is walked by hand and disposed in the finally block, the same cleanup
            // a foreach would do.
            System.Collections.IEnumerator enumerator = dataSource.Dictionary.DataStore.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    StiData data = (StiData)enumerator.Current;

                    // Entries are matched by name against NameInSource; a matching entry whose
                    // Data is not a SQLiteConnection is passed over and the search goes on.
                    if (data.Name == sqlSource.NameInSource)
                    {
                        try
                        {
                            if (data.Data is System.Data.SQLite.SQLiteConnection)
                            {
                                // The connection that is opened and bound is read from the entry's
                                // ViewData.
                                System.Data.SQLite.SQLiteConnection connection = data.ViewData as System.Data.SQLite.SQLiteConnection;
                                OpenConnection(connection, data, dataSource.Dictionary);

                                // The adapter is stored on the source so that UpdateParameters can
                                // later set values and refill through its SelectCommand.
                                sqlSource.DataAdapter = new System.Data.SQLite.SQLiteDataAdapter(sqlSource.SqlCommand, connection);

                                foreach (StiDataParameter dataParameter in dataSource.Parameters)
                                {
                                    // The parameter's type is a TypeAffinity (see StiSQLiteSource), not a DbType.
                                    System.Data.DbType dbType;
                                    // For example, a parameter stored as TypeAffinity.Blob is
                                    // added as DbType.Binary, while Text or any affinity not
                                    // listed becomes DbType.String; name and Size are passed
                                    // through unchanged.
                                    switch ((System.Data.SQLite.TypeAffinity)dataParameter.Type)
                                    {
                                        case System.Data.SQLite.TypeAffinity.Int64: dbType = System.Data.DbType.Int64; break;
                                        case System.Data.SQLite.TypeAffinity.Double: dbType = System.Data.DbType.Double; break;
                                        case System.Data.SQLite.TypeAffinity.DateTime: dbType = System.Data.DbType.DateTime; break;
                                        case System.Data.SQLite.TypeAffinity.Blob: dbType = System.Data.DbType.Binary; break;
                                        default: dbType = System.Data.DbType.String; break;
                                    }
                                    ((System.Data.SQLite.SQLiteDataAdapter)sqlSource.DataAdapter).SelectCommand.Parameters.Add(dataParameter.Name, dbType, dataParameter.Size);
                                }

                                // A fresh table named after the source is attached before filling;
                                // UpdateParameters does nothing while DataTable is null.
                                var dataTable = new DataTable();
                                dataTable.TableName = sqlSource.Name;
                                dataSource.DataTable = dataTable;

                                // With parameters the command is prepared and UpdateParameters
                                // assigns their values and fills the table; without parameters the
                                // adapter fills it directly.
                                if (loadData && sqlSource.Parameters.Count > 0)
                                {
                                    sqlSource.DataAdapter.SelectCommand.Prepare();
                                    sqlSource.UpdateParameters();
                                }
                                else if (loadData)
                                {
                                    ((System.Data.SQLite.SQLiteDataAdapter)sqlSource.DataAdapter).Fill(dataTable);
                                    // Column indexes are checked after this fill, just as
                                    // UpdateParameters does after its own.
                                    sqlSource.CheckColumnsIndexs();
                                }
                                else
                                {
                                    ((System.Data.SQLite.SQLiteDataAdapter)sqlSource.DataAdapter).FillSchema(dataTable, SchemaType.Source);
                                }

                                // Only the first matching entry holding a SQLiteConnection is
                                // bound.
                                break;
                            }
                        }
                        catch (System.Exception e)
                        {
                            // The failure is logged; with HideExceptions set it is swallowed and
                            // the loop moves to the next entry, otherwise it propagates once the
                            // finally block has disposed the enumerator.
                            StiLogService.Write(this.GetType(), e);

                            if (!StiOptions.Engine.HideExceptions)
                                throw;
                        }
                    }
                }
            }
            finally
            {
                var disposable = enumerator as System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        /// <summary>
        /// Creates a connection as the object and stores it in a data store.
        /// </summary>
        /// <param name="dictionary">Dictionary with data store to save connection.</param>
        /// <param name="database">Data base object to store inside.</param>
        public override void CreateConnectionInDataStore(StiDictionary dictionary, StiSqlDatabase database)
        {
            try
            {
                // The first existing entry with the same name is removed so the new connection
                // replaces it; the loop breaks right after RemoveAt, so the enumerator never
                // advances over the changed collection.
                int index = 0;
                foreach (StiData data in dictionary.DataStore)
                {
                    if (data.Name == database.Name)
                    {
                        dictionary.DataStore.RemoveAt(index);
                        break;
                    }
                    index++;
                }

                // The connection is created but not opened; OpenConnection opens it later in
                // GetColumnsFromData or ConnectDataSourceToData.
                System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(database.ConnectionString);
                StiData _newData = new StiData(database.Name, connection);
                _newData.IsReportData = true;
                dictionary.DataStore.Add(_newData);
            }
            catch (System.Exception e)
            {
                // Failures are shown to the user unless HideMessages is set, and are never
                // rethrown.
                if (!StiOptions.Engine.HideMessages)
                    Base.StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Attempt to establish a connection to the database using the specified parameters.
        /// </summary>
        /// <param name="connectionString">Connection string to check</param>
        /// <returns>A string giving the result of checking</returns>
        public override string TestConnection(string connectionString)
        {
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    // Success means only that the connection opened; returning from inside the
                    // using block still disposes the connection.
                    connection.Open();
                    connection.Close();
                    return Base.Localization.StiLocalization.Get("DesignerFx", "ConnectionSuccessfull");
                }
            }
            catch (System.Exception e)
            {
                // Any failure becomes text, the localized error prefix followed by the exception
                // message, so this method does not throw.
                return Base.Localization.StiLocalization.Get("DesignerFx", "ConnectionError") + ": " + e.Message;
            }
        }
        /// <summary>
        /// Creates a syntax provider.
        /// </summary>
        public override object GetSyntaxProvider()
        {
            return new Stimulsoft.Database.MySQLSyntaxProvider();
        }

        /// <summary>
        /// Creates a metadata provider.
        /// </summary>
        public override object GetMetadataProvider(System.Data.IDbConnection connection)
        {
            // The connection is wrapped but not opened here; the provider calls Connect itself
            // when it needs an open connection.
            return new Stimulsoft.Database.StiSQLiteMetadataProvider(connection);
        }
        #endregion
    }
    #endregion
}
