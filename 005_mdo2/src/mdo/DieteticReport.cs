/*
 * Holds one diet order as plain properties: start and stop dates, the diet, a comment and the
 * tray, with no checks on any value.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo {
    public class DieteticReport : AbstractClinicalData, IDieteticReport {

        /// <summary>
        /// Start and stop are independent, and nothing checks that StopDate follows StartDate or
        /// that either one is set.
        /// </summary>
        protected IMdoDate _startDate;
        protected IMdoDate _stopDate;
        protected string _diet;
        protected string _comment;
        protected string _tray;

        #region IDieteticReport Members

        public IMdoDate StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public IMdoDate StopDate
        {
            get { return _stopDate; }
            set { _stopDate = value; }
        }

        public string Diet
        {
            get { return _diet; }
            set { _diet = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public string Tray
        {
            get { return _tray; }
            set { _tray = value; }
        }

        #endregion
    }
}
