namespace veldania.med.mdo.site
{
    /// <summary>
    /// Makes objects aware of a facility.
    /// </summary>
    public interface IFacilityAware
    {
        /// <summary>
        /// Gets/Sets the facility.
        /// </summary>
        IFacility Facility
        {
            // Here Facility is an IFacility object, not the string used by IFacilityInfoAware.
            get; set;
        }
    }
}
