/*
 * Maps SQLite parameter and column types for SQL data sources and refreshes their data. Parameter
 * types are stored as integer TypeAffinity values: AddParameter creates them with Text affinity,
 * and StiSQLiteAdapterService.ConnectDataSourceToData turns them into DbType parameters on the
 * source's SQLiteDataAdapter. UpdateParameters then needs that adapter and a non-null DataTable,
 * copies each parameter's current value into the command by name and refills the table.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    #region StiSqlSource
    /// <summary>
    /// Describes a data source for SQLite databases.
    /// </summary>
    [TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.StiSqlSourceConverter))]
    public class StiSQLiteSource : StiSqlSource
    {
        #region Methods
        /// <summary>
        /// Converts db type to .Net type
        /// </summary>
        /// <param name="sqlType">Db type</param>
        /// <returns>Converted .Net type</returns>
        protected override System.Type ConvertDbTypeToTypeInternal(int sqlType)
        {
            // The integer is read as a TypeAffinity: Double gives double, Int64 gives Int64,
            // DateTime gives DateTime, and Text, Blob or any other value falls through to string.
            System.Data.SQLite.TypeAffinity typeAffinity = (System.Data.SQLite.TypeAffinity)sqlType;
            switch (typeAffinity)
            {
                case System.Data.SQLite.TypeAffinity.Double:
                    return typeof(double);

                case System.Data.SQLite.TypeAffinity.Int64:
                    return typeof(Int64);

                case System.Data.SQLite.TypeAffinity.DateTime:
                    return typeof(DateTime);

                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Gets enumeration for parameters types.
        /// </summary>
        public override Type GetParameterTypesEnum()
        {
            // The stored parameter Type integers are values of this enum, and the adapter casts
            // them back to it when building command parameters.
            return typeof(System.Data.SQLite.TypeAffinity);
        }

        /// <summary>
        /// Adds parameter to the collection.
        /// </summary>
        public override StiDataParameter AddParameter()
        {
            // A new parameter gets the localized default name, an empty expression, Text affinity
            // and size 0, and is already in Parameters when returned.
            StiDataParameter parameter = new StiDataParameter(Base.Localization.StiLocalization.Get("PropertyMain", "Parameter"), string.Empty, (int)System.Data.SQLite.TypeAffinity.Text, 0);
            this.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Adds parameter to the collection.
        /// </summary>
        public virtual StiDataParameter AddParameter(string name, string expression, System.Data.SQLite.TypeAffinity type, int size)
        {
            // Going through the parameterless overload adds the parameter to the collection first;
            // its defaults are then overwritten.
            StiDataParameter parameter = AddParameter();
            parameter.Name = name;
            parameter.Expression = expression;
            parameter.Type = (int)type;
            parameter.Size = size;

            return parameter;
        }

        /// <summary>
        /// Updates the values of the parameters.
        /// </summary>
        public override void UpdateParameters()
        {
            // Nothing happens until ConnectDataSourceToData has attached a table.
            if (this.DataTable != null)
            {
                InvokeConnecting();

                // Values are matched to command parameters by name, so each StiDataParameter
                // relies on the adapter having added a command parameter under the same name.
                foreach (StiDataParameter dataParameter in this.Parameters)
                {
                    ((System.Data.SQLite.SQLiteDataAdapter)this.DataAdapter).SelectCommand.Parameters[dataParameter.Name].Value = dataParameter.GetParameterValue();
                }

                DataTable dataTable = this.DataTable;

                // Rows are cleared first because Fill appends to an existing table; without this a
                // refill would duplicate rows.
                dataTable.Rows.Clear();
                ((System.Data.SQLite.SQLiteDataAdapter)this.DataAdapter).SelectCommand.CommandTimeout = this.CommandTimeout;
                ((System.Data.SQLite.SQLiteDataAdapter)this.DataAdapter).Fill(dataTable);

                CheckColumnsIndexs();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Names the adapter service used for this source; StiSQLiteDatabase returns the same name.
        /// </summary>
        protected override string DataAdapterType
        {
            get
            {
                return "Stimulsoft.Report.Dictionary.StiSQLiteAdapterService";
            }
        }
        #endregion

        #region StiSqlSource.Ctors
        /// <summary>
        /// The constructors chain down to the base: the parameterless form uses empty strings, the
        /// two-argument form reuses name as alias, and forms without a command pass an empty
        /// SqlCommand.
        /// </summary>
        public StiSQLiteSource()
            : this("", "", "")
        {
        }

        public StiSQLiteSource(string nameInSource, string name)
            : this(nameInSource, name, name)
        {
        }

        public StiSQLiteSource(string nameInSource, string name, string alias)
            : this(nameInSource, name, alias, string.Empty)
        {
        }

        public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand)
            : base(nameInSource, name, alias, sqlCommand)
        {
        }

        public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart)
            : base(nameInSource, name, alias, sqlCommand, connectOnStart)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow)
            : base(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow)
		{
		}

		public StiSQLiteSource(string nameInSource, string name, string alias, string sqlCommand, bool connectOnStart, bool reconnectOnEachRow, int commandTimeout)
            : base(nameInSource, name, alias, sqlCommand, connectOnStart, reconnectOnEachRow, commandTimeout)
		{
		}
		#endregion
    }
    #endregion
}
