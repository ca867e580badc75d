/*
 * Tracks asynchronous operations by request id and runs them on the thread pool. addNewOperation
 * cancels any operation already registered under the same id, registers the new one and queues its
 * run. clearId, clearAll and Dispose remove operations and cancel them. propertyChange removes an
 * operation when it raises an event. All access to the map and the list goes through the sem lock.
 */
using System;
using System.Collections;
using System.Threading;
using veldania.med.mdo.dao;

namespace veldania.med.mdo.dao
{
	public class TempDataProcessor : IPropertyChangeListener
	{   // data structures are set up ast declares so that they are immediately
		// initialized and never possible to be null schen interfaces with other than exceptions thrown
		protected IDictionary data = new Hashtable();
		protected IList idList = new ArrayList();
		protected Object sem = new Object();

		public virtual void addNewOperation( IOperation asyncOp )
		{
			System.Threading.Monitor.Enter( sem );
			try
			{
				clearId( asyncOp.RequestId );

				data.Add( asyncOp.RequestId, asyncOp );
				idList.Add( asyncOp.RequestId );
			}
			finally
			{
				System.Threading.Monitor.Exit( sem );
			}

			ThreadPool.QueueUserWorkItem( new WaitCallback( asyncOp.run ) );
		}

		public virtual void clearAll()
		{   
			IList cp;

			lock ( sem )
			{   cp = new ArrayList( data.Values );
				data.Clear();
				idList.Clear();

                for( int i = 0; i < cp.Count; i++ )
                    ( (IOperation)cp[i] ).cancel();
			}
		}

		public virtual void clearId( string id )
		{   IOperation op = null;
			lock ( sem ) op = remove( id );
			if ( op != null ) op.cancel();
		}

		public virtual void Dispose()
		{   clearAll();
			idList = null;
			data = null;
		}

		public virtual bool isOperationRunning(string id)
		{

            bool rv = false;
			// True while an operation is registered under the id: from addNewOperation until it
			// raises its event, is cleared or is replaced.
			lock ( sem ) rv = data.Contains( id );
            return rv;
		}

		public virtual bool isOperationThere(IOperation asyncOp)
		{
            bool rv;
			lock ( sem )
			{   IOperation op = (IOperation)data[asyncOp.RequestId];
				if ( op == null ) return false;
				rv = op.Equals( asyncOp );
			}
            return rv;
		}

		public virtual void propertyChange( PropertyChangeEvent anEvent )
		{
			IOperation op = (IOperation)anEvent.Source;
			// The equality check stops a finished operation from removing a newer one that was
			// registered later under the same request id.
			if ( isOperationThere( op ) )
			{
				remove(op.RequestId);
			}
		}

		protected virtual IOperation remove( string id )
		{
			IOperation rv;
			lock ( sem )
			{
				idList.Remove(id);
				rv = (IOperation)data[id];
				data.Remove(id);
			}
			return rv;
		}
	} // end class
} // end namespace
