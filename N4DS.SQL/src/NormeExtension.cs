/*
 * Builds a fresh SQLite database for a norm. It deletes any existing file, runs the norm's table
 * creation script, then creates each enumeration's table and fills it with that enumeration's
 * values not marked deleted. It returns false if the old file cannot be deleted, if the norm has
 * no creation script, or if a SQLiteException escapes. Each enumeration is filled in its own
 * transaction. A failed fill rolls back that enumeration only, and the database is still reported
 * as created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.IO;
using N4DS.Norme;

namespace N4DS.SQL
{
    /// <summary>
    /// Norm to SQLite database.
    /// See http://system.data.sqlite.org/index.html/wiki/AdoNet .
    /// </summary>
    public static class NormeExtension
    {
        /// <summary>
        /// Create the SQLite database corresponding to a norm.
        /// </summary>
        /// <param name="norme">The norm to serializ</param>
        /// <param name="dbPath">Where to create the database</param>
        /// <returns></returns>
        public static bool CreateSQLiteDB(this Norme.Norme norme, string dbPath)
        {
            if (File.Exists(dbPath))
            {
                try
                {
                    // Only an IOException here is turned into a false result.
                    File.Delete(dbPath);
                }
                catch (IOException)
                {
                    // File may be occupied by another thread or process
                    return false;
                }
            }

            try
            {
                // Create and open SQL file
                string sqlScript = norme.SQLCreateStrings;
                // A null script returns false without creating a file, even though any previous
                // file has already been deleted.
                if (sqlScript != null)
                {
                    SQLiteConnection.CreateFile(dbPath);

                    SQLiteConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder();
                    connectionStringBuilder.DataSource = dbPath;

                    using (SQLiteConnection connection = new SQLiteConnection(connectionStringBuilder.ToString()))
                    {
                        connection.Open();

                        // Create all tables
                        using (SQLiteCommand command = new SQLiteCommand(sqlScript, connection))
                        {
                            command.ExecuteNonQuery();
                        }

                        // Populate enumerations tables
                        foreach (N4DS.Norme.Enumeration enumeration in norme.Enumerations)
                        { 
                            string sql = enumeration.SQLCreateString;
                            if (!string.IsNullOrEmpty(sql))
                            {
                                // Create the table
                                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                                {
                                    command.ExecuteNonQuery();
                                }

                                using (SQLiteTransaction sqlTransaction = connection.BeginTransaction())
                                {
                                    try
                                    {
                                        // Insert the data
                                        using (SQLiteCommand command = new SQLiteCommand(enumeration.SQLInsertString, connection))
                                        {
                                            // Codes are compared case-insensitively under the
                                            // invariant culture. If "ab" follows "AB", only the
                                            // first one is inserted, which avoids duplicate codes
                                            // in the table.
                                            HashSet<string> usedValues = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
                                            SQLiteParameter pCode = command.Parameters.Add("@Code", DbType.String);
                                            SQLiteParameter pDescription = command.Parameters.Add("@Description", DbType.String);
                                            SQLiteParameter pShortDesc = command.Parameters.Add("@ShortDesc", DbType.String);
                                            SQLiteParameter pTrigramme = command.Parameters.Add("@Trigramme", DbType.String);
                                            foreach (ListValue lstVal in enumeration.ListValues.Values)
                                            {
                                                if (!(lstVal.Deleted))
                                                {
                                                    if (!(usedValues.Contains(lstVal.Value)))
                                                    {
                                                        usedValues.Add(lstVal.Value);
                                                        pCode.Value = lstVal.Value;
                                                        pDescription.Value = lstVal.DisplayName;
                                                        pShortDesc.Value = lstVal.ShortName;
                                                        pTrigramme.Value = lstVal.Trigramme;
                                                        command.ExecuteNonQuery();
                                                    }
                                                }
                                            }
                                        }
                                        sqlTransaction.Commit();
                                    }
                                    catch (SQLiteException)
                                    {
                                        // Rolling back leaves this enumeration's table empty, and
                                        // the loop continues with the next enumeration.
                                        sqlTransaction.Rollback();
                                    }
                                }
                            }
                        }
                    }

                    // Also reached when some enumeration fills were rolled back.
                    return true;
                }
            }
            catch (SQLiteException)
            {
            }

            return false;
        }
    }
}
