/*
 * Makes sure a norm file's empty SQLite database is ready, creating it only when needed.
 */
using N4DS.Norme.File;

namespace N4DS.SQL
{
    public static class NormeFileExtension
    {
        public static bool PrepareEmptySQLiteDB(this NormeFile norme)
        {
            lock (norme)
            {
                if (!norme.IsEmptySQLiteDBOK)
                {
                    // On a creation failure the flag stays false, so a later call tries again.
                    if (norme.EmptySQLiteDBCreationNeeded() && !norme.Norme.CreateSQLiteDB(norme.EmptySQLitePathName)) {
                        return false;
                    }
                    norme.IsEmptySQLiteDBOK = true;
                }
                return true;
            }
        }
    }
}
