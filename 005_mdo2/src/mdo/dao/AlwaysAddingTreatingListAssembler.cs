/*
 * Adds a configured set of sites to the site visit list, resolving each id through the site table
 * and skipping ids the table does not return. SiteTableDao must be set whenever SiteIds is
 * non-empty.
 */
using System;
using System.Collections.Generic;

using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao {

	public class AlwaysAddingTreatingListAssembler : ITreatingListAssembler 
	{
        protected string[]    _siteIds;
		protected ISiteTableDao _siteTableDao;
		
        #region ITreatingListAssembler Members
        
        public virtual ISiteTableDao SiteTableDao {
        	get { return _siteTableDao; }
        	set { _siteTableDao = value; }
        }

       	public virtual String[]  SiteIds {
        	get { return _siteIds; }
        	set { _siteIds = value; }
        }
        	
		public virtual void AssembleRemoteData(IList<ISiteVisitData> siteData, IUser user, IPatient pt) {
    	
    		if (SiteIds == null || SiteIds.Length < 1)
	            return;
	            	
		    ISiteTable st = SiteTableDao.getSiteTable();
	
			for (int i=0; i < SiteIds.Length; i++) {
				ISite site = st.getSite(SiteIds[i]);
				if (site!=null) {
	    			IFacility fac=null;
					// The table can return a parent site whose id differs from the requested one,
					// compared case-insensitively. Its subsites are then searched, and the last
					// one whose id matches is used.
					if (!site.Id.ToLower().Equals(SiteIds[i].ToLower())) 
					{		//have to look at subsite list 
						if (site.SubSites!=null && site.SubSites.Length>0) {
							for (int j=0; j < site.SubSites.Length; j++) {
								if (site.SubSites[j].Id.ToLower().Equals(SiteIds[i].ToLower())) {
									fac = site.SubSites[j];
								}
							}
						}
					}
					// If no subsite matched, the returned site itself is added.
					if (fac == null) {
						fac   = site;
					}
					SiteVisitData svd = new SiteVisitData(fac.Id, fac.Name);
					// Duplicates are skipped according to SiteVisitData's equality as used by
					// Contains.
					if (!siteData.Contains(svd)) {
	               		siteData.Add(svd);
	               	}
				}
			}
		}
        #endregion
    }
}
