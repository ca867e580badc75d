using System;
using System.Text;
using veldania.med;
using veldania.med.garrolor;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.site
{


    /// <summary>
    /// Represents a very simple Facility structure.
    /// </summary>
    [Serializable]
    public class Facility : AbstractNamedIdentifiable, IFacility
    {
        /// <summary>
        /// Null until set; no empty array is supplied.
        /// </summary>
        protected string[] _disclaimers;

        /// <summary>
        /// Longer more descriptive name than is provided by <code>Name</code> property.
        /// </summary>
        protected string _longName;


        /// <summary>
        /// Leaves id null. getFacilityFromName builds such a facility, and its hash code is then 0.
        /// </summary>
        public Facility() : base()
        {
        }

        /// <summary>
        /// Initializes the object with required identity.
        /// </summary>
        /// <param name="anId">The Id must be unique within a particular
        /// site table.</param>
        public Facility(string anId) : base()
        {
            id = anId;
        }

        /// <summary>
        /// Initializes the object with the required identity and name.
        /// </summary>
        /// <param name="id">Id for site.  Required.</param>
        /// <param name="aName">Name of site.  Required.</param>
        public Facility(string id, string aName) : this(id)
        {
            name = aName;
        }

        /// <summary>
        /// Initializs the object with the required identity, name and long name.
        /// </summary>
        /// <param name="id">Required</param>
        /// <param name="aName">Required</param>
        /// <param name="longName">Required</param>
        public Facility(string id, string aName, string longName) : this(id, aName)
        {
            // LongName is set through the virtual property, unlike id and name, which are written
            // to the fields directly.
            LongName = longName;
        }

        /// <summary>
        /// Tests for equality by comparing the id strings of the data objects
        /// being tested.
        /// </summary>
        /// <param name="other">The other object to compare this Facility to.
        /// </param>
        /// <returns>True if the other object is a Facility with the same
        /// Id string.</returns>
        public override bool Equals(object other)
        {
            // Only Id is compared. Name, long name and disclaimers are ignored, and any IFacility
            // with the same Id matches, not only a Facility.
            return ((other is IFacility) && BeanUtil.equalsNullSafe(this.Id, ((IFacility)other).Id));
        }

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <remarks>
        /// Creates a site with just the required id.
        /// </remarks>
        /// <param name="id">The id of the site.</param>
        /// <returns>A site instance.</returns>
        public static Facility getFacilityFromId(string id)
        {
            return new Facility(id);
        }

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <remarks>
        /// Creates a site with just the name defined.
        /// </remarks>
        /// <param name="name">The name of the site.</param>
        /// <returns>A site instance.</returns>
        public static Facility getFacilityFromName(string name)
        {
            Facility facility = new Facility();
            facility.Name = name;
            return facility;
        }

        /// <summary>
        /// Return the hash code for the id string.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes the id alone, so facilities that are equal by Id share a hash. A null id
            // hashes to 0.
            return id == null ? 0 : id.GetHashCode();
        }

        /// <summary>
        /// Define the output when the object is converted to text.
        /// </summary>
        /// <remarks>
        /// Typically used in lists and menus.
        /// </remarks>
        /// <returns>The name of the site followed by the id in parentheses.</returns>
        public override string ToString()
        {
            // Name "North" with Id "12" gives "North (12)"; Id alone gives "(12)"; neither gives
            // the empty string.
            StringBuilder buf = new StringBuilder();
            string text = Name;

            if (text != null)
            {
                buf.Append(text);
            }

            text = Id;

            if (text != null)
            {
                // The separating space is written only when a name came before the id.
                if (buf.Length > 0)
                {
                    buf.Append(' ');
                }

                buf.Append('(');
                buf.Append(text);
                buf.Append(')');
            }

            return buf.ToString();
        }

        #region implement the IFacility interface
        public virtual string[] Disclaimers
        {
            get
            {
                return _disclaimers;
            }
            set
            {
                _disclaimers = value;
            }
        }

        public virtual string LongName
        {
            get
            {
                return _longName;
            }
            set
            {
                _longName = value;
            }
        }
        #endregion
    }//Facility
}
