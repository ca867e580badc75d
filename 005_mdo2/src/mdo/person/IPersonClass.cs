using System;

using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{

    /// <summary>
    /// Interface to define a person class.
    /// </summary>
    public interface IPersonClass : ISiteAware
    {
        #region public methods

        /// <summary>
        /// Getter for effective date
        /// </summary>
        /// <returns>IMdoDate effective date of category</returns>
        IMdoDate EffectiveDate
        {
            // Both dates are settable. The interface does not require EffectiveDate to fall before
            // ExpirationDate.
            get; set;
        }

        /// <summary>
        /// Getter for expiration date
        /// </summary>
        /// <returns>IMdoDate for expiration of category</returns>
        IMdoDate ExpirationDate
        {
            // The interface does not say what a missing expiration date means.
            get; set;
        }

        /// <summary>
        /// Gets/Sets this category's value
        /// </summary>
        String Value
        {
            // Value is the category itself, held as a string.
            get; set;
        }

        #endregion
    }
}
