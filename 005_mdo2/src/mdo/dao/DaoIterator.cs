using System;
using System.Collections;

namespace veldania.med.mdo.dao
{
    /**
	 * This iterates a DAO collection and blindly assumes the caller
	 * is responsible for iterating the data sources in the DAO.
	 *
	 * Implementing classes can be setup as IoC services and it's
	 * here to be the default set of data sources.  If it's up
	 * to the developer to setup the IoC and loop the collections
	 * as required (by moving to the next DAO).  This class also
	 * allows for cancellation of the iteration, but no guarantee
	 * is made that the data sources themselves know about the
	 * cancellation.  Cancel should be called by a thread different
	 * from which the iteration is in.
	 */
    public class DaoIterator : IDaoIterator, ICancellable
    {
        #region IDaoIterator Members

        /**
		 * @param daos the objects used to get data
		 */
        public DaoIterator(ICollection daos)
        {
            // With a null collection daoList stays null, so moveNext always returns false and
            // Current is always null.
            if (daos == null)
            {
                return;
            }
            // The caller's collection is copied. Later changes to it do not affect iteration, and
            // the Clear on dispose leaves it untouched.
            daoList = new ArrayList(daos);
        }

        /** {@inheritDoc} */
        public virtual void cancel()
        {
            // set a flag in the dao list before we cancel this iterator
            // to ensure we don't move and get another dao.
            IPatientDataSourceDao theDao = null;
            // The flag is set and the list dropped under the lock, so a concurrent moveNext cannot
            // move on to another DAO. The DAO's own cancel runs after the lock is released, so a
            // slow cancel does not block other callers.
            lock (this)
            {
                // A second cancel does nothing; only the first call cancels the current DAO.
                if (cancelled)
                {
                    return;
                }
                cancelled = true;
                theDao = CurrentLocal;
                disposeLocal();
            }

            if (theDao is ICancellable)
            {
                ((ICancellable)theDao).cancel();
            }
        }

        /** {@inheritDoc} */
        public virtual void Dispose()
        {
            lock (this)
            {
                disposeLocal();
            }
        }

        protected virtual void disposeLocal()
        {
            // An index past any count keeps CurrentLocal returning null after disposal.
            _index = int.MaxValue;
            if (daoList != null)
            {
                daoList.Clear();
            }
            daoList = null;
        }

        /** {@inheritDoc} */
        public virtual IPatientDataSourceDao Current
        {
            get
            {
                lock (this)
                {

                    return CurrentLocal;
                }

            }
        }

        /** {@inheritDoc} */
        public virtual bool IsCancelled
        {
            get
            {
                lock (this)
                {
                    return cancelled;
                }

            }
        }

        /** {@inheritDoc} */
        public virtual bool moveNext()
        {
            lock (this)
            {
                // The index starts at -1, so the first moveNext moves to element 0, and Current is
                // null until then.
                _index++;
                return daoList != null && _index > -1 && _index < daoList.Count;
            }

        }

        /// <summary>
        /// This does not lock; callers must already hold the lock on this instance.
        /// </summary>
        protected virtual IPatientDataSourceDao CurrentLocal
        {
            get
            {
                if (daoList != null && _index > -1 && _index < daoList.Count)
                {
                    return (IPatientDataSourceDao)daoList[_index];
                }
                return null;
            }
        }

        #endregion

        #region Member data

        protected int _index = -1;
        protected bool cancelled;
        protected IList daoList;
        #endregion
    }
}
