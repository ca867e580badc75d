/*
 * Base for data-source DAOs that configure themselves from a site. Assigning Site stores it
 * through the base class, then passes the site's HIS data source, when present, to the subclass's
 * setProps. It also keeps a Spring application context.
 */
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using Spring.Context;


namespace veldania.med.mdo.dao {
	public abstract class AbstractConnectablePtDataSourceDao : AbstractDataSourceDao, IApplicationContextAware
	{
		protected IApplicationContext _context;
		
		
		protected AbstractConnectablePtDataSourceDao() 
		{
		}
        protected abstract void setProps(IDataSource dataSource);
		
		
		public IApplicationContext ApplicationContext 
		{
			set { _context = value; }
		}
		


        public override veldania.med.mdo.site.ISite Site {
            get {return base.Site;}
            set {
            	base.Site = value;
				// Reads the field the base setter just filled, so a null site or a site without a
				// HIS source skips setProps.
				if (site !=null){
					IDataSource ds = site.HIS;
					if (ds != null) {
						setProps(ds);
					}
				}
            }
        }



        /// <summary>
        /// Returns null when either the DAO context or its site table DAO is unset.
        /// </summary>
        protected virtual ISiteTable getSiteTable() {
            if ((_daoContext == null) || (_daoContext.SiteTableDao == null))
                return null;
            return _daoContext.SiteTableDao.getSiteTable();
        }
        
	}
}
