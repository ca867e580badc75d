/*
 * Extends Facility with a federated id that takes part in equality, hashing and text output.
 */
using System;
using System.Text;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.site
{


    /// <summary>
    /// A facility that also carries an identifier from a federated system.
    /// </summary>
    [Serializable]
    public class FederatedFacility : Facility, IFederatedFacility
    {
        protected string _federatedId;

        /// <summary>
        /// Leaves the id, name and federated id unset.
        /// </summary>
        public FederatedFacility()
        {
        }

        public FederatedFacility(string id, string federatedId, string name) : base(id, name)
        {
            _federatedId = federatedId;
        }

        /// <summary>
        /// The other object must be an IFederatedFacility; then both the base id check and equal
        /// federated ids must hold.
        /// </summary>
        public override bool Equals(object other)
        {
            IFederatedFacility otherFacility = other as IFederatedFacility;

            if (otherFacility == null)
            {
                return false;
            }

            return base.Equals(other) && BeanUtil.equalsNullSafe(_federatedId, otherFacility.FederatedId);
        }

        public override int GetHashCode()
        {
            // Adds the federated id's hash to the base id hash, which keeps it consistent with
            // Equals; overflow wraps in C#'s default unchecked context.
            return base.GetHashCode() + BeanUtil.hashCodeNullSafe(_federatedId);
        }

        public override string ToString()
        {
            // Starts from the base text, for example "North (12)", and appends " (federatedId:F1)"
            // only when FederatedId is not null.
            StringBuilder buf = new StringBuilder(base.ToString());
            string federated = FederatedId;

            if (federated != null)
            {
                if (buf.Length > 0)
                {
                    buf.Append(' ');
                }

                buf.Append("(federatedId:");
                buf.Append(federated);
                buf.Append(')');
            }

            return buf.ToString();
        }

        public virtual string FederatedId
        {
            get
            {
                return _federatedId;
            }
            set
            {
                _federatedId = value;
            }
        }
    }
}
