using System;
using System.Collections;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo.dao.cds
{

	/// <summary> CDS implementation of the Allergy error factory.  Extends the clinic error factory abstract class
	/// and creates the translator object with the type of 'Allergy'
	/// 
	/// </summary>
	public class AllergyErrorFactory: IErrorFactory
	{	
		/// <summary> Creates an allergy error data object wrapped inside an IList</summary>
		/// <param name="site">MDO site object for where the data occured
		/// </param>
		/// <param name="ex">Exception object for what occured
		/// </param>
		/// <param name="protocol">Protocol that the request went through
		/// </param>
		/// <returns> Object reference to a IList containing the one IClinicError
		/// 
		/// </returns>
		public IList getErrorItemList(ISite site, System.Exception ex, System.String protocol)
		{
			// The result is always a list of exactly one item; ErrorDataHelper builds the error
			// itself.
			return CollectionUtils.getListOfOneItem(ErrorDataHelper.getAllergyError(site, ex, protocol));
		}
		
		/// <summary> Creates an allergy error data object wrapped inside an IList</summary>
		/// <param name="site">MDO site object for where the data occured
		/// </param>
		/// <param name="message">Message associated to the type of error
		/// </param>
		/// <param name="protocol">Protocol that the request went through
		/// </param>
		/// <returns> Object reference to a IList containing the one IClinicError
		/// 
		/// </returns>
		public IList getErrorItemList(ISite site, System.String message, System.String protocol)
		{
			// Same result shape as the exception overload, with the message text in place of an
			// exception.
			return CollectionUtils.getListOfOneItem(ErrorDataHelper.getAllergyError(site, message, protocol));
		}
	}
}
