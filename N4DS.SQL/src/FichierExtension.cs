/*
 * Copies a declaration's tree of sub-groups into a SQLite database, either rebuilt from the
 * declaration's structure or copied from a template file, optionally on a background thread. The
 * public entry point prepares the file, opens one connection and one transaction, and walks the
 * top-level sub-groups recursively. Each sub-group inserts one row and passes the new row id down
 * as the foreign key of its children. Insert commands are built once per structure element, reused
 * for every row of that element, and disposed at the end. Each return first reports the outcome
 * through NotifyPopulateSQLEnd, with the database path only on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.IO;
using N4DS.Norme;
using N4DS.Database;

namespace N4DS.SQL
{
    public static class FichierExtension
    {
        #region Threaded populating

        /// <summary>
        /// Bundles the three arguments into the single object that a parameterized thread start
        /// receives.
        /// </summary>
        private class PopulateSQLiteDBDataParam
        {
            public Fichier Declaration
            {
                get;
                set;
            }
            public string DBPath
            {
                get;
                set;
            }
            public string Template
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Thread entry point that unpacks the bundle and runs the synchronous populate; its bool
        /// result is discarded, so the outcome reaches callers only through NotifyPopulateSQLEnd.
        /// </summary>
        private static void PopulateSQLiteDBDataThread(object p)
        {
            FichierExtension.PopulateSQLiteDBDataParam param = (FichierExtension.PopulateSQLiteDBDataParam)p;
            PopulateSQLiteDBData(param.Declaration, param.DBPath, param.Template);
        }

        /// <summary>
        /// Returns as soon as the thread is started. The declaration's reader lock is held only
        /// while the thread is created and started, not while it runs. As a background thread, it
        /// does not keep the process alive.
        /// </summary>
        public static void PopulateSQLiteDBDataAsync(this Fichier declaration, string dbPath, string template)
        {
            using (declaration.OptimizedLock.AcquireReaderLock())
            {
                Thread thr = new Thread(PopulateSQLiteDBDataThread);
                thr.Name = "N4DS Summary";
                thr.IsBackground = true;
                // Unboosting the thread, because it has a high integrity, but don't need priority.
                thr.Priority = ThreadPriority.BelowNormal;
                thr.Start(
                    new PopulateSQLiteDBDataParam() { Declaration = declaration, DBPath = dbPath, Template = template });
            }
        }
        
        #endregion

        /// <summary>
        /// Populate the (eventually new) SQLite database attached to the declaration.
        /// We don't use extensions methods to insert to avoid opening and closing the database too often.
        /// </summary>
        /// <param name="declaration"></param>
        /// <returns></returns>
        public static bool PopulateSQLiteDBData(this Fichier declaration, string dbPath, string template)
        {
            // Snapshot of the declaration's generation, compared after the commit. If the
            // declaration was regenerated during the export, the run is reported as failed even
            // though rows were written.
            int gen = declaration.Generation;

            // Recreate an SQLDataBase
            if (string.IsNullOrEmpty(template))
            {
                // With no template, the database is rebuilt from the declaration's structure.
                // CreateSQLiteDB deletes any file already at dbPath first.
                if (!declaration.Structure.CreateSQLiteDB(dbPath))
                {
                    declaration.NotifyPopulateSQLEnd(null);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Overwrite is enabled, so any existing file at dbPath is replaced by a fresh
                    // copy of the template.
                    File.Copy(template, dbPath, true);
                }
                catch (IOException)
                {
                    // File may be occupied by another thread
                    declaration.NotifyPopulateSQLEnd(null);
                    return false;
                }
            }

            try
            {
                // Populate
                SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
                connectionStringBuilder.DataSource = dbPath;

                using (SQLiteConnection connection = new SQLiteConnection(connectionStringBuilder.ToString()))
                {
                    connection.Open();

                    // All inserts share one transaction. A SQLiteException rolls back every row
                    // written so far, so the file never keeps a partial export.
                    using (SQLiteTransaction sqlTransaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // Shared query for the rowid of the last insert on this connection.
                            // Each recursive call runs it right after its own insert, so it
                            // returns that row's id.
                            using (SQLiteCommand rowIdCommand = new SQLiteCommand("SELECT LAST_INSERT_ROWID()", connection))
                            {
                                // Create a container for creating commands on demand.
                                IDictionary<N4DS.Norme.SousGroupe, SousGroupeCommand> mapStructureToCmd =
                                    new Dictionary<N4DS.Norme.SousGroupe, SousGroupeCommand>();
                                // The finally block disposes every cached command, even when the
                                // walk returns early or throws.
                                try
                                {
                                    foreach (N4DS.Database.SousGroupe grp in declaration.SafeSousGroupes)
                                    {
                                        // Top-level groups pass no parent id, so their foreign key
                                        // stays NULL.
                                        if (!PopulateSQLiteDBData(grp, null, mapStructureToCmd, rowIdCommand, connection))
                                        {
                                            declaration.NotifyPopulateSQLEnd(null);
                                            // Leaving the transaction's using block without Commit
                                            // discards the inserts made so far.
                                            return false;
                                        }
                                    }
                                }
                                finally
                                {
                                    foreach (SousGroupeCommand cmd in mapStructureToCmd.Values)
                                    {
                                        cmd.Dispose();
                                    }
                                }
                            }

                            sqlTransaction.Commit();
                        }
                        catch (SQLiteException)
                        {
                            sqlTransaction.Rollback();
                            declaration.NotifyPopulateSQLEnd(null);
                            return false;
                        }
                    }
                }

                // If no generation of the declaration occured, job is successful
                if (declaration.Generation == gen)
                {
                    // Success is reported only when the generation is unchanged. Otherwise control
                    // falls through to the failure notification below, although the rows are
                    // already committed.
                    declaration.NotifyPopulateSQLEnd(dbPath);
                    return true;
                }
            }
            catch (SQLiteException)
            {
            }

            // Reached when the generation changed or a SQLiteException escaped outside the inner
            // catch, for example while opening the connection.
            declaration.NotifyPopulateSQLEnd(null);
            return false;
        }

        /// <summary>
        /// Inserts one sub-group and then, depth-first, its descendants. It gets or builds the
        /// insert command for the group's structure and resets all parameters to NULL. It then sets
        /// the foreign key, the delayed flag and the field values, executes the insert, and reads
        /// back the new rowid. Each child is called with that rowid as parentID. A structure with
        /// no insert string is skipped together with its whole subtree, and the call still returns
        /// true.
        /// </summary>
        private static bool PopulateSQLiteDBData(N4DS.Database.SousGroupe grp, long? parentID,
            IDictionary<N4DS.Norme.SousGroupe, SousGroupeCommand> mapStructureToCmd,
            SQLiteCommand rowIdCmd, SQLiteConnection connection)
        {
            SousGroupeCommand cmd;

            // Find or create the command in the container
            if (!mapStructureToCmd.ContainsKey(grp.Structure))
            {
                // This result is not cached, so the check repeats every time a group of such a
                // structure appears.
                if (string.IsNullOrEmpty(grp.SQLInsertString))
                {
                    return true;
                }

                cmd = new SousGroupeCommand(grp, connection);
                mapStructureToCmd.Add(grp.Structure, cmd);
            }
            else
            {
                cmd = mapStructureToCmd[grp.Structure];
            }

            // Clear argument values
            cmd.Clear();
            // Because the command is reused, the Clear call above must run first; otherwise values
            // from the previous row of the same structure would leak into this one.
            if (parentID.HasValue)
            {
                cmd.ForeignId = parentID;
            }

            // Specific fields
            cmd.Delayed = grp.Delayed;

            // Other fields
            foreach (N4DS.Database.Rubrique rub in grp.SafeRubriques)
            {
                // Fields not flagged for SQL are sent as NULL.
                if ( rub.IsSQL)
                {
                    // A code list is exported as the codes it stores, a time as its text.
                    object value = rub.RuledValue;
                    // For example, a code list {"01","02"} is sent as "0102". Any other value goes
                    // to the indexer, which stores NULL when its runtime type does not match the
                    // parameter's DbType.
                    cmd[rub.Structure] = value is string[] codes ? string.Concat(codes) : value is Tools.Time ? value.ToString() : value;
                }
                else
                {
                    cmd[rub.Structure] = null;
                }
            }

            // The insert must run immediately before the rowid query on this connection, so that
            // the children get this row's id.
            cmd.Execute();

            // Transactions aren't actually shared between several commands, but we don't care, because all this code still resides in transactions
            long rowId = (long)rowIdCmd.ExecuteScalar();

            // Children are inserted after their parent, each referencing this row's id.
            foreach (N4DS.Database.SousGroupe grp2 in grp.SafeSousGroupes)
            {
                if (!PopulateSQLiteDBData(grp2, rowId, mapStructureToCmd, rowIdCmd, connection))
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Grab an insertion command.
    /// </summary>
    internal class SousGroupeCommand : IDisposable
    {
        /// <summary>
        /// Reused insert command. Its parameters are created once in the constructor, and only
        /// their values change from row to row.
        /// </summary>
        private SQLiteCommand Command
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the argument referering to the foreign key.
        /// </summary>
        private string ForeignKeyId
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the argument referring to the delayed flag.
        /// </summary>
        private string DelayedId
        {
            get;
            set;
        }

        /// <summary>
        /// Adds a foreign-key parameter only when this group has a parent, then the delayed flag,
        /// then one typed parameter per field. The command is built from the first group met for a
        /// structure, so whether a foreign-key parameter exists is fixed by that first group. A
        /// nature outside the switch throws NotImplementedException.
        /// </summary>
        public SousGroupeCommand(N4DS.Database.SousGroupe grp, SQLiteConnection connection)
        {
            Command = new SQLiteCommand(grp.SQLInsertString, connection);

            // Specific fields
            if (grp.Parent != null)
            {
                ForeignKeyId = N4DS.Norme.Rubrique.MakeSQLParamName(grp.Parent.Structure.SQLNameAsForeign);
                Command.Parameters.Add(ForeignKeyId, DbType.Int32);
            }
            DelayedId = N4DS.Norme.Rubrique.MakeSQLParamName("_Delayed");
            Command.Parameters.Add(DelayedId, DbType.Int32);

            DbType valueType;
            foreach (N4DS.Norme.Rubrique rub in grp.Structure.Rubriques)
            {
                // Fields whose common usage is Supprimee get no parameter, so the indexer ignores
                // writes to them.
                if (rub.CommonExistence == null || rub.CommonExistence.Usage != RubriqueUsage.Supprimee)
                {
                    switch (rub.Nature.Value)
                    {
                        case NatureType.Time:
                            // Times arrive already converted to text by the caller, so they are
                            // passed untyped.
                            valueType = DbType.Object;
                            break;
                        case NatureType.Date:
                            valueType = DbType.DateTime;
                            break;
                        case NatureType.FixedCodeList:
                        case NatureType.Alphanumerique:
                            valueType = DbType.String;
                            break;
                        case NatureType.Decimal:
                            valueType = DbType.Decimal;
                            break;
                        case NatureType.Integer:
                            valueType = DbType.Int32;
                            break;
                        default:
                            throw new NotImplementedException();
                    }

                    Command.Parameters.Add(rub.SQLParamName, valueType);
                }
            }
        }

        public void Clear()
        {
            // Resets every parameter to DBNull, including the foreign key and the delayed flag, so
            // any field left unset is inserted as NULL.
            foreach (SQLiteParameter arg in Command.Parameters)
            {
                arg.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// With no foreign-key parameter, the getter returns null and the setter does nothing.
        /// </summary>
        public object ForeignId
        {
            get
            {
                if (!string.IsNullOrEmpty(ForeignKeyId))
                {
                    return Command.Parameters[ForeignKeyId].Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (!string.IsNullOrEmpty(ForeignKeyId))
                {
                    Command.Parameters[ForeignKeyId].Value = value;
                }
            }
        }

        public object Delayed
        {
            get
            {
                return Command.Parameters[DelayedId].Value;
            }
            set
            {
                Command.Parameters[DelayedId].Value = value;
            }
        }

        /// <summary>
        /// The getter returns null for a field that has no parameter. The setter matches types
        /// exactly: a long 5 sent to an Int32 parameter, or a double sent to a Decimal one, is
        /// stored as NULL. String and Object parameters accept any non-null value.
        /// </summary>
        public object this[N4DS.Norme.Rubrique rub]
        {
            get
            {
                if (Command.Parameters.Contains(rub.SQLParamName))
                {
                    return Command.Parameters[rub.SQLParamName].Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (Command.Parameters.Contains(rub.SQLParamName))
                {
                    // Non construit ou mauvais type
                    if (value == null
                        || (Command.Parameters[rub.SQLParamName].DbType == DbType.DateTime && !(value is DateTime))
                        || (Command.Parameters[rub.SQLParamName].DbType == DbType.Decimal && !(value is Decimal))
                        || (Command.Parameters[rub.SQLParamName].DbType == DbType.Int32 && !(value is Int32)))
                    {
                        Command.Parameters[rub.SQLParamName].Value = DBNull.Value;
                    }
                    else
                    {
                        Command.Parameters[rub.SQLParamName].Value = value;
                    }
                }
            }
        }

        public void Execute()
        {
            Command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            Command.Dispose();
        }
    }

}
