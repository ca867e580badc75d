/*
 * Spring factory object that hands out a ClinicalDataServiceInterface by asking
 * BusinessDelegateFactory for the delegate registered under ServiceName. Because IsSingleton is
 * false, Spring calls GetObject for every request, so each consumer gets the result of a fresh
 * lookup.
 */
using System;
using veldania.med.cds.client;
using veldania.med.vistaweb.mdo.caip;
using Spring.Objects.Factory;

namespace veldania.med.mdo.dao.cds.vhim21 {
	/**
	 * Factory for ClinicalDataServiceInterface objects retrieved via the BusinessDelegateFactory.
	 */
	public class ClinicalDataServiceInterfaceFactory : IFactoryObject {
		protected string serviceName = "CaipClinicalDataServiceDelegateWebService";

		#region getters & setters
		public virtual string ServiceName {
			get { return serviceName; }
			set { serviceName = value; }
		}
	
		public object GetObject () {
			if ( ObjectType == null ) {
				throw new Exception( "could not load object type");
			}
	
			// caip BusinessDelegateFactory
			return BusinessDelegateFactory.getBusinessDelegate ( serviceName );
		}

		public bool IsSingleton {
			get { return false; }
		}

		public Type ObjectType {
			get { return typeof(ClinicalDataServiceInterface); }
		}
		#endregion getters & setters
	}
}
