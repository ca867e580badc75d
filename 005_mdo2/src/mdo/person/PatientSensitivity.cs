/*
 * Records a patient's sensitivity level, message and site id, plus an error-entry flag.
 * IsSensitive is derived, not stored: it is true only when Level is above zero.
 */
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
    /// <summary>
    /// Patient Sensitivity value-class 
    /// </summary>
    public class PatientSensitivity : IPatientSensitivity
    {

        //==================
        // INSTANCE DATA
        //==================

        protected int _level;
        protected string _message;
        protected string _siteId;
        protected bool _isError;

        //==================
        // CONSTRUCTORS
        //==================

        public PatientSensitivity()
        {
        }

        /// <summary>
        /// Assigns through the virtual properties; IsErrorEntry is left false.
        /// </summary>
        public PatientSensitivity(string siteId, int level, string message)
        {
            SiteId = siteId;
            Level = level;
            Message = message;
        }

        //==================
        // PROPERTY ACCESSORS
        //==================

        public virtual int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public virtual string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        public virtual string SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                _siteId = value;
            }
        }

        public virtual bool IsSensitive
        {
            get
            {
                // Level 1 gives true, while Level 0 or -1 gives false, so any non-positive level
                // reads as not sensitive.
                return (_level > 0);
            }
        }

        public virtual bool IsErrorEntry
        {
            get { return _isError; }
            // IsErrorEntry is set on its own and does not affect IsSensitive.
            set { _isError = value; }
        }
    }
}
