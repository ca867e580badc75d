/*
 * Holds a discharge summary: admit and discharge timestamps, a name, author, approver, status and
 * text, exposed both as properties and as public fields.
 */
using veldania.med.mdo.text;
using veldania.med.mdo.dates;

namespace veldania.med.mdo{

    public class DischSum : AbstractMetaClinData, IDischSum {

        /// <summary>
        /// These timestamps are public fields that also back the properties below, so writes
        /// through either path reach the same storage.
        /// </summary>
        public IMdoDate admitTimestamp;
        public IMdoDate dischargeTimestamp;

        protected string _name;

        #region ITextField Members

        public virtual string Text
        {
            get { return text; }
            set { this.text = value; }
        }

        #endregion

        #region INamedData Members

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region IDischSum Members

        public IMdoDate AdmitTimestamp
        {
            get { return admitTimestamp; }
            set { admitTimestamp = value; }
        }

        public IMdoDate DischargeTimestamp
        {
            get { return dischargeTimestamp; }
            set { dischargeTimestamp = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public string ApprovedBy
        {
            get { return approvedBy; }
            set { approvedBy = value; }
        }

        #endregion

        /// <summary>
        /// The string fields start as empty strings, not null, so Author, ApprovedBy, Status and
        /// Text read "" until set. The two timestamps and Name start as null.
        /// </summary>
        public string approvedBy = "";
        public string author = "";
        public string status = "";
        public string text = "";

        #region IStatusAware Members

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        #endregion
    }
}
