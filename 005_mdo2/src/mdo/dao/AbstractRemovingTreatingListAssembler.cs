/*
 * Filters a list of site visit data in place, removing each entry that a subclass's IsRemoveable
 * marks for the given user and patient.
 */
using System;
using System.Collections.Generic;

using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao {

	public abstract class AbstractRemovingTreatingListAssembler : ITreatingListAssembler
	{
        protected AbstractRemovingTreatingListAssembler() {}

        #region ITreatingListAssembler Members

        public void AssembleRemoteData(IList<ISiteVisitData> siteData, IUser user, IPatient pt) {
    
	        if (siteData == null || siteData.Count < 1) {
	             return;
	        }
	
	        int    cntr = 0;
	        // The index advances only when an entry is kept, because RemoveAt shifts later entries
	        // down. With [A, B, C] and B removable, index 1 is checked again and finds C.
	        while(cntr < siteData.Count) {
	        	
	        	if (IsRemoveable(siteData[cntr], user, pt)) {
	        		siteData.RemoveAt(cntr);
	        	}	else {
	        		cntr++;
	        	}
	        	
	        }
        }

        protected abstract bool IsRemoveable(ISiteVisitData svData, IUser user, IPatient pt);

        #endregion
    }
}
