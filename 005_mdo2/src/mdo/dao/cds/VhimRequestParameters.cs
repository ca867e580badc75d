/*
 * Carries the user, the patient ID and either a time interval or a single item ID for a VHIM data
 * request. The interface exposes these values read-only. The class keeps them in protected fields
 * that are set only by its two constructors.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao.cds
{
    /**
     * This is the passed parameter set for VHIM data requests.
     * See <code>VhimMdoParametersFormat</code> in this project for
     * how to create these.
     *
     * @see VhimMdoParametersFormat
     * @see VitalsDao
     */
    public interface IVhimRequestParameters
    {

        IUser User { get; }

        string PatientId { get; }

        ITimeInterval TimeInterval { get; }

        /**
         * @return the item ID or null
         */
        string ItemId { get; }
    }

    /**
     * @see VitalsDao
     */
    public class VhimRequestParameters : IVhimRequestParameters
    {

        protected IUser aUser;
        protected string patId;
        protected ITimeInterval interval;
        protected string _itemId;

        /// <summary>
        /// Interval form: ItemId is left null, so a consumer can tell a range request from a
        /// single-item request by which of the two is non-null.
        /// </summary>
        public VhimRequestParameters(IUser user, string ptId, ITimeInterval interval)
        {
            aUser = user;
            patId = ptId;
            this.interval = interval;
            _itemId = null;
        }

        /// <summary>
        /// Item form: the interval is left null, the mirror image of the other constructor.
        /// </summary>
        public VhimRequestParameters(IUser user, string ptId, string anItemId)
        {
            aUser = user;
            patId = ptId;
            _itemId = anItemId;
            interval = null;
        }

        #region Unmanaged properties

        public virtual IUser User
        {
            get
            {
                return aUser;
            }
        }

        public virtual string PatientId
        {
            get
            {
                return patId;
            }
        }

        public virtual ITimeInterval TimeInterval
        {
            get
            {
                return interval;
            }
        }

        public virtual string ItemId
        {
            get
            {
                return _itemId;
            }
        }
        #endregion
    }
}
