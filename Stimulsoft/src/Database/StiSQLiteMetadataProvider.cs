using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    #region .NET Metadata Provider for SQLite databases
    /// <summary>
    /// Provides access to the database schemas, which contain metadata about objects in the database.
    /// </summary>
    [Stimulsoft.Base.Services.StiServiceCategoryBitmap(typeof(Stimulsoft.Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [Stimulsoft.Base.Services.StiServiceBitmap(typeof(Stimulsoft.Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiSQLiteMetadataProvider : BaseMetadataProvider
	{
		#region Properties
		public override string ServiceName
		{
			get
			{
                return "SQLite Metadata Provider";
			}
		}
		
		/// <summary>
		/// Defines a connection that is used to connect to SQLite databases.
		/// </summary>
        [Browsable(true)]
        public System.Data.SQLite.SQLiteConnection Connection
		{
			get
			{
                return internalConnection as System.Data.SQLite.SQLiteConnection;
			}
			set
			{
				if (internalConnection != value)
					internalConnection = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the object is connected to the database.
		/// </summary>
		public override bool IsConnected
		{
			get
			{
                return (Connection != null) && ((Connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open);
			}
			set
			{
				base.IsConnected = value;
			}
		}
		/// <summary>
		/// Gets a value indicating whether an internal connection can be created for use by the provided connection.
		/// </summary>
		public override bool IsCanCreateInternalConnection
		{
			get
			{
				return true;
			}
		}
		#endregion
		
	
		/// <summary>
		/// Executes a SQL statement against the connection object. Result puts to the specified data grid view control.
		/// </summary>
		public override void ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
		{	
			using (System.Data.SQLite.SQLiteCommand selectCommand = connection.CreateCommand() as System.Data.SQLite.SQLiteCommand)
			{
				selectCommand.CommandTimeout = Stimulsoft.Report.StiOptions.Dictionary.QueryBuilderConnectTimeout;
                selectCommand.CommandText = queryBuilder.SQL;			
				
				if (queryBuilder.Parameters.Count > 0)
				{
					for (int index = 0; index < queryBuilder.Parameters.Count; index++)
					{
						System.Data.SQLite.SQLiteParameter parameter = new System.Data.SQLite.SQLiteParameter();
                        parameter.ParameterName = queryBuilder.Parameters[index].FullName;
                        parameter.DbType = queryBuilder.Parameters[index].DataType;
						selectCommand.Parameters.Add(parameter);
				}
		       

				using (QueryParametersForm  parametersForm = new QueryParametersForm(queryBuilder.Parameters, selectCommand))
				{
					parametersForm.ShowDialog();
				}

				
				}
				
				using (System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter(selectCommand))
				{
					DataSet result = new DataSet();
					try
					{
						adapter.Fill(result, "QueryResult");
						dataGridView.DataSource = result.Tables["QueryResult"];
					}
					catch (Exception ex)
					{
                        Stimulsoft.Base.StiExceptionProvider.Show(ex);
					}
				}
			}			
		}
		
		#region StiSQLMetadataProvider.Connect and Disconnect infractructure
		/// <summary>
		/// Establishes a connection with a SQLite database.
		/// </summary>
		protected override void DoConnect()
		{
			base.DoConnect();
					
			CheckConnectionSet();
			
			try
			{
				Connection.Open();
			}
			catch
			{
				throw;
			}
		}
		
		/// <summary>
		/// Closes the connection to a database.
		/// </summary>
		protected override void DoDisconnect()
		{  
			base.DoDisconnect();
			
			CheckConnectionSet();
			Connection.Close();
		}
		
		/// <summary>
		/// Checks that the connection object is set.
		/// </summary>
		protected override void CheckConnectionSet()
		{
			if (Connection == null)
				throw new Exception(string.Format(Base.Localization.StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
		}
		#endregion
		
		#region Execute SQL statements Helper Functions
		/// <summary>
		/// Executes a SQL statement against the connection object with data return
		/// </summary>
		/// <param name="sql">SQL statement</param>
		/// <param name="schemaOnly">if true only scheme is return, otherwise all dataset is return</param>
		protected override IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
		{
			System.Data.SQLite.SQLiteCommand theCommand = null;
			System.Data.SQLite.SQLiteDataReader theDB = null;
			
			if (!IsConnected)
				Connect();
			
			theCommand = Connection.CreateCommand();
			theCommand.CommandText = sql;

			if (schemaOnly)
				theDB = theCommand.ExecuteReader(CommandBehavior.SchemaOnly);
			else
				theDB = theCommand.ExecuteReader();
			
			return theDB;
		}
		
		/// <summary>
		/// Execute SQL statement without result.
		/// </summary>
		/// <param name="sql">SQL statement</param>
		protected override void ExecSQLInternal(string sql)
		{
			if (!IsConnected)
				Connect();
			
			System.Data.SQLite.SQLiteCommand theCommand = Connection.CreateCommand();
			theCommand.CommandText = sql;
			theCommand.ExecuteNonQuery(); 
		}
		#endregion
	
		#region SQL Metadata methods
		private SQLQualifiedName fDefaultDatabaseName = null;
		
		/// <summary>
		/// Returns the default database name
		/// </summary>
		public override SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
		{
			IDataReader defaultDatabaseReader = null;
			
			if (fDefaultDatabaseName != null)
				return fDefaultDatabaseName;
			
			fDefaultDatabaseName = new SQLQualifiedName(ASyntaxProvider);
			
			try
			{  
				defaultDatabaseReader = this.ExecSQL("select DATABASE()", false);
				
				if (defaultDatabaseReader.Read())
				{
					if ((defaultDatabaseReader.FieldCount > 0) && (!(defaultDatabaseReader.IsDBNull(0))))
					   fDefaultDatabaseName.AddName(defaultDatabaseReader.GetString(0), false);
				}
			}
			catch
			{
				fDefaultDatabaseName = null;
				return fDefaultDatabaseName;
			}
			finally
			{
				if (defaultDatabaseReader != null)
				{
					if (!defaultDatabaseReader.IsClosed)
						defaultDatabaseReader.Close();
				}
			}
			return fDefaultDatabaseName;
		}
		
		/// <summary>
		/// Fills object metadata from the SQLite connection schema
		/// </summary>
		public override void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
		{
			if (!IsConnected)
				Connect();
			
			try
			{	
				DataTable metadataTable = Connection.GetSchema("TABLES", null);
				
				MetadataObjectFetcherFromDatatable metadataFiller = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
                metadataFiller.SchemaFieldName = "TABLE_SCHEMA";
				metadataFiller.NameFieldName = "TABLE_NAME";
				metadataFiller.TypeFieldName = "TABLE_TYPE";
				metadataFiller.TableType = new string[] { "table" };
				metadataFiller.SystemTableType = new string[] { "SYSTEM_TABLE" };
				metadataFiller.Datatable = metadataTable;
				
				metadataFiller.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
				
				metadataTable = Connection.GetSchema("VIEWS", null);
				
				metadataFiller = new MetadataObjectFetcherFromDatatable(ASyntaxProvider, this);
				metadataFiller.SchemaFieldName = "TABLE_SCHEMA";
				metadataFiller.NameFieldName = "TABLE_NAME";
				metadataFiller.Datatable = metadataTable;
				metadataFiller.DefaultObjectClass = typeof(MetadataView);
				
				metadataFiller.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// Fills relation metadata from the SQLite connection schema
		/// </summary>
		public override void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
		{
			if (!IsConnected)
				Connect();
			
			try
			{
				DataTable metadataTable = Connection.GetSchema("ForeignKeys", null);
				
				MetadataRelationsFetcherFromDatatable metadataFiller = new MetadataRelationsFetcherFromDatatable(ASyntaxProvider, this);
                if (ASyntaxProvider.IsSupportSchemas())
				{
                    metadataFiller.PkSchemaFieldName = "TABLE_SCHEMA";
					metadataFiller.FkSchemaFieldName = "FKEY_TO_SCHEMA";
				}
				else
				{
					metadataFiller.PkDatabaseFieldName = "TABLE_SCHEMA";
					metadataFiller.FkDatabaseFieldName = "FKEY_TO_SCHEMA";
				}
				
				
				metadataFiller.PkNameFieldName = "TABLE_NAME";
				metadataFiller.PkFieldName = "FKEY_FROM_COLUMN";
				
				metadataFiller.FkNameFieldName = "FKEY_TO_TABLE";
				metadataFiller.FkFieldName = "FKEY_TO_COLUMN";
				
				metadataFiller.OrdinalFieldName = "FKEY_FROM_ORDINAL_POSITION";
				
				metadataFiller.Datatable = metadataTable;
				
				metadataFiller.LoadMetadata(AMetadataFilter, AMetadataContainer, ADatabase);
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		
		/// <summary>
		/// Creates internal connection objects
		/// </summary>
		public override void CreateAndBindInternalConnectionObj()
		{
			base.CreateAndBindInternalConnectionObj();
			Connection = new System.Data.SQLite.SQLiteConnection();
			this.AddInternalConnectionObject(Connection);
		}
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public StiSQLiteMetadataProvider()
            : this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the class by using specified connection object.
		/// </summary>
		public StiSQLiteMetadataProvider(IDbConnection connection)
            : base(connection)
		{
		}
		#endregion

        static StiSQLiteMetadataProvider()
		{
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiSQLiteMetadataProvider));
		}
	}
	#endregion
}
