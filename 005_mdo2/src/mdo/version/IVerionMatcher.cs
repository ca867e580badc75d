namespace veldania.med.mdo.version
{
    /// <summary>
    /// Matches versions.
    /// </summary>
    public interface IVerionMatcher
    {
        /// <summary>
        /// The matching criteria are left entirely to implementers.
        /// </summary>
        bool matches(IVersion version);
    }
}
