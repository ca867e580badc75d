namespace veldania.med.mdo.version
{
    /// <summary>
    /// Identifies a range between two boundary versions inclusively. 
    /// </summary>
    /// <version>1.0</version>
    public interface IVersionRange
    {

        /// <summary>
        /// Gets the lowest version.
        /// </summary>
        /// <value></value>
        /// <returns>An IVersion - the lowest version.</returns>
        IVersion Lowest
        {
            // Both ends are inclusive, so a range from 1.0 to 2.0 contains 1.0 and 2.0 themselves.
            get;
        }

        /// <summary>
        /// Gets the highest version.
        /// </summary>
        /// <value></value>
        /// <returns>An IVersion - the highest version.</returns>
        IVersion Highest
        {
            // The interface does not require Lowest to compare at or below Highest.
            get;
        }
    }
}
