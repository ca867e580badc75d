using System;

using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
    /// <summary>
    /// <p>Title: IPerson.</p>
    /// <p>Description: Interface for people.</p>
    /// </summary>
    public interface IPerson
        : IMultiSiteIdentifiable
    {

        /// <summary>
        /// Gets/Sets the IPersonName of this object.
        /// </summary>
        IPersonName PrimaryName
        {
            // PrimaryName and Alias share the IPersonName type, so either can stand where a name
            // is needed.
            get; set;
        }

        /// <summary>
        /// Gets/Sets the Alias.
        /// </summary>
        IPersonName Alias
        {
            get; set;
        }

        /// <summary>
        /// Gets/Sets the NationalId.
        /// </summary>
        INationalId NationalId
        {
            get; set;
        }

        /// <summary>
        /// Gets/Sets the Gender.
        /// </summary>
        String Gender
        {
            // Gender is a free string, and the interface does not restrict its values.
            get; set;
        }

        /// <summary>
        /// Gets/Sets the date of birth.
        /// </summary>
        IMdoDate DOB
        {
            // DOB is an IMdoDate, not a string.
            get; set;
        }

        /// <summary>
        /// Ethnicity is a free string with no fixed set of values.
        /// </summary>
        string Ethnicity
        {
            get; set;
        }



    }
}
