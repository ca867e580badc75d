using System;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary> 
	/// IOperation Impl that essentially executes the
	/// IMultiSiteDAO.setDAOs( mulitSiteData ) call.
	/// @see veldania.med.mdo.dao.IOperation
	/// @see veldania.med.mdo.dao.IMultiSiteDAO
	/// </summary>
	public class SetMultiDaoOperation : IOperation
	{
		/// <summary>
		///  SetMultiDaoOperation constructor.  This constructor
		///  should be the one used.
		/// </summary>
		/// <param name="reqId">the request id</param>
		/// <param name="dao">the Data Access to set the Multisite Data object on.</param>
		/// <param name="data">the Multisite Data</param>
		public SetMultiDaoOperation( string reqId, IMultiSiteDAO dao, IMultiSiteData data )
		{   _multiSiteDAO = dao;
			_data = data;
			_requestId = reqId;
		}

#region IOperation
		/// <summary>
		/// Dispose and the listener notification happen under cancelLock, so two cancels do not
		/// interleave. The listener is told once per call.
		/// </summary>
		public virtual void cancel()
		{   lock ( cancelLock )
			{   Dispose();
				fireCancelledEvent();
			}
		}

		/// <summary>
		/// run also calls this when it finishes, so IsCancelled reads true after a normal
		/// completion as well.
		/// </summary>
		public virtual void Dispose()
		{   cancelled = true;
			_multiSiteDAO = null;
			_data = null;
		}

		/// <summary>
		/// Compares the request id, DAO and data. Dispose nulls the last two, so the result changes
		/// once the operation is disposed.
		/// </summary>
		public override bool Equals( object other )
		{   if ( ! ( other is SetMultiDaoOperation ) ) return false;
			SetMultiDaoOperation o = (SetMultiDaoOperation)other;
			return garrolor.util.BeanUtil.equalsNullSafe( this._requestId, o._requestId ) &&
				garrolor.util.BeanUtil.equalsNullSafe( this._multiSiteDAO, o._multiSiteDAO ) &&
				garrolor.util.BeanUtil.equalsNullSafe( this._data, o._data );
		}

		protected virtual void fireCancelledEvent()
		{   IOperationCancelListener listener = _listener;
			if ( listener != null ) listener.operationCancelled();
		}

		public virtual Exception Exception
		{   get{ return _ex; }
		}

		public override int GetHashCode()
		{
			// Uses the same three fields as Equals, so equal operations hash alike.
			return garrolor.util.BeanUtil.hashCodeNullSafe( this._requestId ) +
				garrolor.util.BeanUtil.hashCodeNullSafe( this._multiSiteDAO ) +
				garrolor.util.BeanUtil.hashCodeNullSafe( this._data );
		}

		public virtual string RequestId
		{   get{ return _requestId; }
		}

		public virtual bool IsCancelled
		{
			get
			{
				bool rv = false;
				lock ( this )
				{   rv = cancelled;
				}
				return rv;
			}
		}

		protected virtual bool isDisposed()
		{   return _multiSiteDAO == null || _data == null;
		}

		/// <summary>
		/// Fields are copied to locals before the disposal check, so a concurrent Dispose cannot
		/// null them between the check and setDAOs.
		/// </summary>
		public virtual void run( Object stateObject )
		{   
			try
			{   IMultiSiteDAO dao = _multiSiteDAO;
				IMultiSiteData dd = _data;
				if ( isDisposed() ) return;
				dao.setDAOs( dd );
			}
			catch ( Exception ex )
			{   _ex = ex;
			}
			// Runs after both success and failure, releasing the DAO and data.
			Dispose();
		}

		public virtual IOperationCancelListener OperationCancelListener
		{   set{ _listener = value; }
			get{ return _listener; }
		}
#endregion


#region locals
		protected bool cancelled = false;
		protected IMultiSiteData _data;
		protected Exception _ex;
		protected IOperationCancelListener _listener;
		protected IMultiSiteDAO _multiSiteDAO;
		protected string _requestId;
		protected object cancelLock = new object();
		/// <summary>
		/// don't allow the default construction, because a MultiSiteDAO
		/// and MultiSiteData are both required to do a setDAO.
		/// </summary>
		private SetMultiDaoOperation() { }
#endregion

	} // end class
} // end namespace
