/*
 * Generic form of the empty enumerator. It gives default(TItem) for Current and does nothing on
 * Dispose.
 */
using System;
using System.Collections.Generic;


namespace veldania.med.garrolor.util.collections
{
    public class EmptyEnumeratorGeneric<TItem> : EmptyEnumerator, IEnumerator<TItem>
    {
        #region IEnumerator<TItem> Members

        /// <summary>
        /// Hides the base Current, so generic callers get default(TItem) while non-generic callers
        /// still get null.
        /// </summary>
        new public TItem Current
        {
            get { return default(TItem); }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
