/*
 * Pairs a site with the exception raised while working with it, optionally recording a last-seen
 * date. The shorter constructor sets only site and exception. The longer one chains to it and then
 * adds the date, which otherwise stays null. Each property reads and writes its own protected
 * field.
 */
using System;

using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
    /// <summary>
    /// Default implementation of <see cref="IExceptionSite"/>.
    /// </summary>
    public class ExceptionSite : IExceptionSite
    {
        public ExceptionSite(ISite site, System.Exception exception)
        {
            this.Site = site;
            this.Exception = exception;
        }

        public ExceptionSite(ISite site, System.Exception exception, IMdoDate lastSeenDate) : this(site,exception)
        {
            this.LastSeenDate = lastSeenDate;
        }

        #region Members
        public System.Exception Exception
        {
            get { return (System.Exception) this._exception; }
            set { _exception = value; }
        } protected System.Exception _exception;
        
        public IMdoDate LastSeenDate
        {
            get { return (IMdoDate) _date; }
            set { _date = value; }
        } protected IMdoDate _date;
        
        public ISite Site
        {
            get { return (ISite) this._site; }
            set { this._site = value; }
        } protected ISite _site;

        #endregion // Members
    }
}
