using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary
{
    #region StiSQLiteDatabase
    /// <summary>
    /// Collects parameters required to establish the connection to some database.
    /// </summary>
    [TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.StiSqlDatabaseConverter))]
    public class StiSQLiteDatabase : StiSqlDatabase
    {
        #region Properties
        /// <summary>
        /// Gets a type of database service.
        /// </summary>
        public override string ServiceName
        {
            get
            {
                return Base.Localization.StiLocalization.Get("Database", "DatabaseSQLite");
            }
        }

        /// <summary>
        /// Gets the data adapter type.
        /// </summary>
        protected override string DataAdapterType
        {
            get
            {
                return "Stimulsoft.Report.Dictionary.StiSQLiteAdapterService";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows editing form of database object
        /// </summary>
        /// <returns>Dialog results</returns>
        public override DialogResult Edit(bool newDatabase)
        {
            using (var form = new Stimulsoft.Report.Dictionary.Design.StiSqlDatabaseEditForm(this))
            {
                #region Call dialog
                if (newDatabase)
                    form.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteNew");

                else
                    form.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteEdit");
                #endregion

                form.tbName.Text = this.Name;
                form.tbAlias.Text = this.Alias;
                form.tbConnectionString.Text = this.ConnectionString;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.Name = form.tbName.Text;
                    this.Alias = form.tbAlias.Text;
                    this.ConnectionString = form.tbConnectionString.Text;
                }

                return form.DialogResult;
            }
        }
        #endregion
        #region StiSQLiteDatabase.Ctors

        /// <summary>
        /// Creates a new instance of the StiSQLiteDatabase class.
        /// </summary>
        public StiSQLiteDatabase()
            : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Creates a new instance of the StiSQLiteDatabase class with the specified name and connection string.
        /// </summary>
        public StiSQLiteDatabase(string name, string connectionString)
            : base(name, connectionString)
		{
		}

        /// <summary>
        /// Creates a new instance of the StiSQLiteDatabase class with the specified name, alias and connection string.
        /// </summary>
        public StiSQLiteDatabase(string name, string alias, string connectionString)
            : base(name, alias, connectionString)
		{
		}

        /// <summary>
        /// Creates a new instance of the StiSQLiteDatabase class with the specified name, alias, connection string and a flag to prompt for user name and password.
        /// </summary>
        public StiSQLiteDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword)
            : base(name, alias, connectionString, promptUserNameAndpassword)
		{
		}
		#endregion	
    }
    #endregion
}
