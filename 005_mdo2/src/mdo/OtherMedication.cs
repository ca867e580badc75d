/*
 * Adds discontinued, documented, start and dose-route-schedule details to AbstractMedication as
 * plain get/set properties. Every field starts null, and no setter checks its value.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
    /// <summary>
    /// Description of OtherMedication.
    /// </summary>
    public class OtherMedication : AbstractMedication, IOtherMedication
    {

        #region class implementation 


        #region instance data

        protected IMdoDate _dcedDate;
        protected string _documentedBy;
        protected IMdoDate _documentedDate;
        protected string _doseRouteSchedule;
        protected IMdoDate _startDate;
        #endregion

        #endregion

        #region property setters and accessors
        /// <summary>
        /// DcedDate is stored as given; nothing here relates it to StartDate or checks which comes
        /// first.
        /// </summary>
        public IMdoDate DcedDate
        {
            get { return _dcedDate; }
            set { _dcedDate = value; }
        }

        public string DocumentedBy
        {
            get { return _documentedBy; }
            set { _documentedBy = value; }
        }

        public IMdoDate DocumentedDate
        {
            get { return _documentedDate; }
            set { _documentedDate = value; }
        }

        public string DoseRouteSchedule
        {
            get { return _doseRouteSchedule; }
            set { _doseRouteSchedule = value; }
        }

        public IMdoDate StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        #endregion

    }
}
