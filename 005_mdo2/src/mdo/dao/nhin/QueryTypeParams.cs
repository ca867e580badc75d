/*
 * Bundles what one domain query needs: the parser that turns document text into domain objects,
 * the factory for error placeholder objects, and the time interval to query. The parser and
 * interval getters, like GetErrorObjectInstance, throw IllegalStateException while
 * ErrorObjectFactory is null, so an instance built with fewer than two arguments must have its
 * factory set before use.
 */
using veldania.med.garrolor.exceptions;
using veldania.med.garrolor.util;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao.nhin
{
    public class QueryTypeParams : IQueryTypeParams
    {
        protected IFormat format;
        protected IFactory _errorObjectFactory;
        /// <summary>
        /// Used unless a caller sets TimeInterval.
        /// </summary>
        protected ITimeInterval interval = new TimeInterval(1095);

        public QueryTypeParams(){}
        public QueryTypeParams(IFormat aFormat){Cda2DomainParser = aFormat;}
        public QueryTypeParams(IFormat aFormat, IFactory aFactory):this(aFormat)
        {
            ErrorObjectFactory = aFactory;
        }

        public virtual IFactory ErrorObjectFactory
        {
            get { return _errorObjectFactory; }
            set { _errorObjectFactory = value; }
        }
        
        public virtual ITimeInterval TimeInterval
        {
            get
            {
                AssertErrorObjectFactory();
                return interval;
            }
            set { interval = value; }
        }
        
        public virtual IFormat Cda2DomainParser
        {
            get
            {
                AssertErrorObjectFactory();
                return format;
            }
            set { format = value;}
        }

        /// <summary>
        /// Asks the factory for an instance on each call; NhinReportDao marks that instance as an
        /// error row.
        /// </summary>
        public virtual object GetErrorObjectInstance()
        {
            AssertErrorObjectFactory();
            return ErrorObjectFactory.getInstance();
        }

        protected virtual void AssertErrorObjectFactory()
        {
            if (ErrorObjectFactory == null)
            {
                throw new IllegalStateException("ErrorObjectFactory is null");
            }
        }

    }
}
