/*
 * Holds a surgical pathology lab record on top of AbstractLab, adding a supplementary report, an
 * alternate site id, a name and three MdoDate timestamps, each exposed through a virtual property
 * over a protected field.
 */
using veldania.med.garrolor.util;
using veldania.med.garrolor.text;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
    public class SurgicalPathology : AbstractLab, ISurgicalPathology
    {
        /// <summary>
        /// Starts as an empty string, so the getter returns "" rather than null until a caller
        /// assigns null.
        /// </summary>
        protected string supplementaryReport = "";

        #region Properties

        public virtual string SupplementaryReport
        {
            set { supplementaryReport = value; }
            get { return supplementaryReport; }
        }

        /// <summary>
        /// Read-only here; only subclasses can assign _name, so otherwise it stays null.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
        }

        public virtual string AlternateSiteId
        {
            set { _alternateSiteId = value; }
            get { return _alternateSiteId; }
        }

        public virtual MdoDate CreationTimeStamp
        {
            set { _createTimeStamp = value; }
            get { return _createTimeStamp; }
        }

        public virtual MdoDate ServiceStartTimeStamp
        {
            set { _serviceStartTimeStamp = value; }
            get { return _serviceStartTimeStamp; }
        }

        public virtual MdoDate ServiceStopTimeStamp
        {
            set { _serviceStopTimeStamp = value; }
            get { return _serviceStopTimeStamp; }
        }

        protected string                    _alternateSiteId;
        protected MdoDate                   _createTimeStamp;
        protected MdoDate                   _serviceStartTimeStamp;
        protected MdoDate                   _serviceStopTimeStamp;
        protected string                    _name;

        #endregion
    }
}
