/*
 * Runs a configured series of treating-list assemblers over the same site list in order, so each
 * one sees earlier changes. With none configured, it does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
 

namespace veldania.med.mdo.dao {

	public class AggregateTreatingListAssembler : ITreatingListAssembler
	{
       
		protected IList<ITreatingListAssembler> assembleList;
		
		public virtual IList Assemblers {
			// A null or empty value is ignored and keeps any earlier list. Otherwise the list is
			// replaced, and each element must be an ITreatingListAssembler or the foreach cast
			// throws.
			set {
				if (value == null || value.Count < 1)
                	return;

            	assembleList = new List<ITreatingListAssembler>();
				foreach (ITreatingListAssembler tla in value) {
					assembleList.Add(tla);
				}
			}
		}
		
        public AggregateTreatingListAssembler() {}
        
        #region ITreatingListAssembler Members

        public void AssembleRemoteData(IList<ISiteVisitData> siteData, IUser user, IPatient pt) {
        	if (assembleList == null)
        		return;
        
			foreach (ITreatingListAssembler tla in assembleList) {     		
        		tla.AssembleRemoteData(siteData, user, pt);
        	}
        
        }

        #endregion
    }
}
