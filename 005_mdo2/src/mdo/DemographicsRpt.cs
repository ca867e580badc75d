/*
 * Holds a patient demographics report as plain get/set properties over protected fields. These
 * cover identity, date of birth, contact details, background, next of kin and a sensitivity value,
 * with no validation or conversion.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo {
    public class DemographicsRpt : AbstractClinicalData, IDemographicsRpt {

        protected string _name;
        /// <summary>
        /// SSN is stored as a plain string, not an INationalId, so DefaultNationalId's comparison
        /// and equality rules do not apply to it.
        /// </summary>
        protected string _ssn;
        protected string _gender;
        /// <summary>
        /// Date of birth is kept as an IMdoDate rather than text, so callers can format it with
        /// MdoDateUtil.toDateTimeString or toStringOrBlank.
        /// </summary>
        protected IMdoDate _dob;
        protected string _religion;
        protected string _maritalStatus;
        protected string _homePhone;
        protected string _homeAddr;
        protected string _race;
        protected string _ethnicity;
        protected string _nokName;
        protected string _nokRelationship;
        protected string _nokAddr;
        /// <summary>
        /// Sensitivity is free text here, unlike the boolean flag on DefaultNationalId, and nothing
        /// in this class limits its values.
        /// </summary>
        protected string _sensitivity;

        #region IDemographicsRpt Members

        /// <summary>
        /// Each property reads and writes its field directly, so values are stored exactly as
        /// given, including null and empty strings.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string SSN
        {
            get { return _ssn; }
            set { _ssn = value; }
        }

        public string Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        public IMdoDate DOB
        {
            get { return _dob; }
            set { _dob = value; }
        }

        public string Religion
        {
            get { return _religion; }
            set { _religion = value; }
        }

        public string MaritalStatus
        {
            get { return _maritalStatus; }
            set { _maritalStatus = value; }
        }

        public string HomePhone
        {
            get { return _homePhone; }
            set { _homePhone = value; }
        }

        public string HomeAddress
        {
            get { return _homeAddr; }
            set { _homeAddr = value; }
        }

        public string Race
        {
            get { return _race; }
            set { _race = value; }
        }

        public string Ethnicity
        {
            get { return _ethnicity; }
            set { _ethnicity = value; }
        }

        public string NokName
        {
            get { return _nokName; }
            set { _nokName = value; }
        }

        public string NokRelationship
        {
            get { return _nokRelationship; }
            set { _nokRelationship = value; }
        }

        public string NokAddress
        {
            get { return _nokAddr; }
            set { _nokAddr = value; }
        }

        public string Sensitivity
        {
            get { return _sensitivity; }
            set { _sensitivity = value; }
        }

        #endregion
    }
}
