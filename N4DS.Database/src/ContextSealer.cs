/*
 * Scopes Fichier.SealedContexts to a using block. The constructor sets it to true and Dispose sets
 * it to false, even if it was already true before.
 */
using System;

using N4DS.Norme;

namespace N4DS.Database
{
    public class ContextSealer : IDisposable
    {
        #region Members
        private Fichier _File;
        #endregion

        #region Constructors
        public ContextSealer(Fichier file)
        {
            _File = file;
            _File.SealedContexts = true;
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            _File.SealedContexts = false;
        }

        #endregion
    }

}
