/*
 * Holds one patient problem entry as virtual get/set properties over protected fields: onset and
 * modified dates, a provider and its narrative, a note narrative, exposures, a status and an acute
 * flag. No field has an initializer, so strings and dates read null and IsAcute reads false until
 * they are set. Nothing ties the fields together or checks them.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.site;


namespace veldania.med.mdo
{
    /// <summary>
    /// Description of PatientProblem.
    /// </summary>
    public class PatientProblem : AbstractClinicalData, IPatientProblem
    {

        #region instance data

        /// <summary>
        /// Backs IsAcute; as a bool it defaults to false, not to an unknown state.
        /// </summary>
        protected bool _acute;
        protected string _exposures;
        protected IMdoDate _modifiedDate;
        protected string _noteNarrative;
        protected IMdoDate _onsetDate;
        protected string _provider;
        protected string _providerNarrative;
        protected string _status;

        #endregion

        #region property setters and accessors
        
        public virtual string Exposures
        {
            get
            {
                return _exposures;
            }
            set
            {
                _exposures = value;
            }
        }

        /// <summary>
        /// ModifiedDate and OnsetDate are independent; nothing checks that one comes before the
        /// other.
        /// </summary>
        public virtual IMdoDate ModifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                _modifiedDate = value;
            }
        }

        public virtual string NoteNarrative
        {
            get
            {
                return _noteNarrative;
            }
            set
            {
                _noteNarrative = value;
            }
        }

        public virtual IMdoDate OnsetDate
        {
            get
            {
                return _onsetDate;
            }
            set
            {
                _onsetDate = value;
            }
        }

        public virtual string Provider
        {
            get
            {
                return _provider;
            }
            set
            {
                _provider = value;
            }
        }

        public virtual string ProviderNarrative
        {
            get
            {
                return _providerNarrative;
            }
            set
            {
                _providerNarrative = value;
            }
        }

        public virtual string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Like the other properties it is virtual, so a subclass can compute the value instead of
        /// storing it.
        /// </summary>
        public virtual bool IsAcute
        {
            get
            {
                return _acute;
            }
            set
            {
                _acute = value;
            }
        }

        #endregion

    }
}
