/*
 * Runs one report query in the background. run has the WaitCallback signature. It first copies the
 * query parameters under cancelLock. It then looks up, by reflection, a DAO method named "set"
 * plus the query's method name. It calls that method with the patient and the optional time
 * interval and record limit. Finally it records the parameters and the call timer, or a processing
 * exception, on the patient. cancel takes the same lock and cancels the DAO. Both cancel and run
 * end in Dispose, and run ends by raising a "cancelled" property change to the ChangeListener.
 */
using System;
using System.Collections;
using System.Reflection;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary> 
	/// <br><b style='color:blue;' >Description: </b>
	/// This class will be used to retrieve data from a HealtheVet System and set
	/// that data onto an IPatient under the patient property associated with the query.
	/// </summary>
	public class QueryRunner : veldania.med.mdo.dao.IOperation
	{
		protected IReportQueryParameters queryParams;
		protected object cancelLock = new object();
		protected bool cancelled = false;
		protected IOperationCancelListener cancelListener;
		protected object changeListener;
		protected Exception exception;

        private QueryRunner() { }

		public QueryRunner( IReportQueryParameters parms ) : this()
		{
			queryParams = parms;
		}

		public IPropertyChangeListener ChangeListener
		{
			set
			{
				this.changeListener = value;
			}
		}

		public void cancel()
		{
			IReportQueryParameters copy;

			// All of cancel runs under cancelLock. So run's copy of the parameters either finishes
			// before queryParams is disposed, or it sees the cancelled flag and returns.
			lock ( cancelLock )
			{   this.cancelled = true;

				copy = this.queryParams;
				if ( queryParams != null )
				{   IMultiSiteDAO multiDao = copy.Dao;
					if ( multiDao != null ) multiDao.cancel();
				}

				if ( this.cancelListener != null )
					cancelListener.operationCancelled();

				Dispose();
			}
		}

		public void Dispose()
		{
			// Dispose can run more than once, for example from cancel and then from run's finally.
			// After the first call queryParams is null, so later calls skip it.
			if ( queryParams != null ) queryParams.Dispose();
			queryParams = null;
			cancelListener = null;
			this.cancelled = true;
		}

		public Exception Exception
		{
			get{ return exception; }
		}

		public virtual bool IsCancelled
		{
			get
			{
				bool c = false; 
				lock ( cancelLock ) c = cancelled;
				
				return c;
			}
		}

		public IOperationCancelListener OperationCancelListener
		{
			get
			{
				return cancelListener;
			}
			set
			{
				cancelListener = value;
			}
		}

		public string RequestId
		{
			get
			{
				return queryParams.RequestId;
			}
		}

		public void run( Object stateObject )
		{
			IMultiSiteDAO dao;
			object[] parameters;
			IPropertyParameters methodParams;
			string methodName;
			IPatient pt;
			MethodInfo foundMethod;

			// Every value the call needs is read under the lock, so a concurrent cancel cannot
			// dispose queryParams halfway through. The DAO call itself runs outside the lock, so
			// cancel can still reach the DAO while the call is in progress.
			lock ( cancelLock )
			{
				if ( queryParams == null || IsCancelled )
				{
					Dispose();
					return;
				}

				dao = queryParams.Dao;
				parameters = getParameters();
				methodParams = queryParams.MethodParameters;
				methodName = queryParams.Method;
				pt = queryParams.Patient;
				foundMethod = getMethod( dao, methodName );
			}

			// Checked again because cancel may take the lock right after the copy is made.
			if ( IsCancelled )
			{
				Dispose();
				return;
			}

			try
			{ 
				pt.putPropertyParameters( methodName, methodParams );

				// The count and order of the arguments from getParameters must fit the found
				// method's signature. If they do not fit, or getMethod returned null, Invoke
				// throws and the error goes to processError.
				foundMethod.Invoke( dao, parameters );

				pt.putPropertyTimer( methodName, dao.getLastCallTimer());
			}
			catch ( Exception ex )
			{   Exception exCurrent = ex;
				// Invoke wraps errors thrown by the DAO in TargetInvocationException. This loop
				// walks to the innermost exception, which is the one passed on.
				while ( exCurrent != null && exCurrent.InnerException != null )
					exCurrent = exCurrent.InnerException;

				processError( pt, methodName, methodParams, exCurrent );
			}
			finally
			{   firePropertyChangeEvent( new PropertyChangeEvent( this, "cancelled", false, true ) );

				Dispose();
			}
		}
		
		protected virtual void processError( IPatient pt, string methodName, IPropertyParameters methodParams, Exception err )
		{
			// Sets the method's property on the patient to null before recording the failure. The
			// wrapped error is kept for the Exception property and also pushed onto the patient.
			pt.setProperty( methodName, null, null );
			

			PatientProcessingException ex = new PatientProcessingException( methodParams, err, methodName);
			this.exception = ex;
			pt.pushProcessingException( ex );
		}

#region protected methods
		protected void firePropertyChangeEvent( PropertyChangeEvent anEvent )
		{   
			IPropertyChangeListener theListener = (IPropertyChangeListener)changeListener;
			if ( theListener != null ) theListener.propertyChange( anEvent );
		}

		protected virtual MethodInfo getMethod( IMultiSiteDAO dao, string methodName )
		{
			if ( dao == null || methodName == null ) return null;
			// Matching ignores case. For example, a method value of "Allergies" becomes
			// "setallergies", which matches a public setAllergies. The first match by name wins,
			// even among overloads, and null is returned when nothing matches.
			methodName = "set" + methodName.ToLower();
			MethodInfo[] mi = dao.GetType().GetMethods();
			for ( int i = 0; i < mi.Length; i++ )
			{
				if ( mi[i].Name.ToLower().Equals( methodName ) )
					return mi[i];
			}
			return null;
		}

		protected object[] getParameters()
		{   
			IPatient pt = queryParams.Patient;
			IPropertyParameters methodParams = queryParams.MethodParameters;

			if ( pt == null ) return null;
			// Only the patient is passed when neither optional value is set. Otherwise the
			// optional values follow the patient in a fixed order: an interval plus a limit of 50
			// gives [pt, interval, 50], and a limit alone gives [pt, 50].
			if ( methodParams == null || 
				 ( methodParams.RecordLimit == null && 
					methodParams.TimeInterval == null ) )
				return new object[]{ pt };

			IList ilist = new ArrayList( 4 );
			ilist.Add( pt );
			if ( methodParams.TimeInterval != null )
				ilist.Add( methodParams.TimeInterval );
			if ( methodParams.RecordLimit != null )
				ilist.Add( methodParams.RecordLimit.Value );
			object[] rv = new object[ilist.Count];
			ilist.CopyTo( rv, 0 );
			ilist.Clear();
			return rv;
		}

		public override bool Equals(object obj)
		{
			if ( ! (obj is QueryRunner) ) return false;
			// Two runners are equal when their query parameters are equal. GetHashCode uses the
			// same field and returns 0 once it is null, so the two stay consistent.
			return garrolor.util.BeanUtil.equalsNullSafe( queryParams, ((QueryRunner)obj).queryParams );
		}

		public override int GetHashCode()
		{
			if ( queryParams == null ) return 0;
			return this.queryParams.GetHashCode();
		}

#endregion
	} // end class
} // end namespace // veldania.med.mdo.dao
