namespace veldania.med.mdo.dao
{
	/// <summary>
	/// IDaoIterator and IMultiSiteDAO both extend this, so either can be interrupted through this
	/// one call.
	/// </summary>
	public interface ICancellable
	{
        /// <summary>
        /// Requests communication with a remote target to be interrupted.
        /// May return immediately, or in some cases wait for a connection to 
        /// remote source time out.
        /// </summary>
		void cancel();
 	}
}
