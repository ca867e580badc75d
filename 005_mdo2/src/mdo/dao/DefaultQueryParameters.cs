/*
 * Carries the inputs of one report query: a request id, a method name with its parameters, the
 * patient, the user and the multi-site object to query. Equality compares all six values
 * null-safely against any IReportQueryParameters, not only this class. Dispose drops every
 * reference, after which all properties return null.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo.person;
using System;

namespace veldania.med.mdo.dao
{
    public class DefaultQueryParameters : IReportQueryParameters, IRequestIdentifiable, IDisposable
    {
        

        protected string _reqId;

        protected IMultiSiteDAO _dao;

        protected string _method;

        protected IPropertyParameters _params;

        protected IPatient _patient;

        protected IUser _user;

        /// <summary>
        /// Private, so instances can only be built with the full constructor.
        /// </summary>
        private DefaultQueryParameters() :
            base() { }
        
        public DefaultQueryParameters(
            string reqId, 
            string propName,
            IPatient patient,
            IUser user, 
            IPropertyParameters parms,
            IMultiSiteDAO dao)
        {
            _reqId = reqId;
            _dao = dao;
            _method = propName;
            _params = parms;
            _patient = patient;
            _user = user;
        }

        public IMultiSiteDAO Dao
        {
            get { return _dao; }
        }

        public string Method
        {
            get { return _method; }
        }

        public IPropertyParameters MethodParameters
        {
            get { return _params; }
        }

        public IPatient Patient
        {
            get { return _patient; }
        }

        public IUser User
        {
            get { return _user; }
        }

        public string RequestId
        {
            get { return _reqId; }
        }

        #region IDisposable Members

        /// <summary>
        /// Only clears references; it does not dispose the referenced objects, and the instance
        /// stays usable with null values.
        /// </summary>
        public void Dispose()
        {
            _dao = null;
            _method = null;
            _params = null;
            _patient = null;
            _reqId = null;
            _user = null;
        }

        #endregion

        public override bool Equals(object item)
        {
            // Accepts any IReportQueryParameters implementation, comparing through its public
            // properties.
            if (item == null || !(item is IReportQueryParameters))
            {
                return false;
            }

            IReportQueryParameters report = (IReportQueryParameters)item;

            return 
                BeanUtil.equalsNullSafe(_reqId, report.RequestId) &&
                BeanUtil.equalsNullSafe(_dao, report.Dao) &&
                BeanUtil.equalsNullSafe(_method, report.Method) &&
                BeanUtil.equalsNullSafe(_patient, report.Patient) &&
                BeanUtil.equalsNullSafe(_user, report.User) &&
                BeanUtil.equalsNullSafe(_params, report.MethodParameters);                
        }

        /// <summary>
        /// Sums the six null-safe hash codes. Every field equal under Equals then contributes the
        /// same hash, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 
                BeanUtil.hashCodeNullSafe(_reqId) +
                BeanUtil.hashCodeNullSafe(_dao) +
                BeanUtil.hashCodeNullSafe(_method) +
                BeanUtil.hashCodeNullSafe(_patient) +
                BeanUtil.hashCodeNullSafe(_user) +
                BeanUtil.hashCodeNullSafe(_params);
        }
    }
}
