namespace veldania.med.mdo.site
{
    /// <summary>
    /// Makes site-identified objects aware of facility information.
    /// </summary>
    public interface IFacilityInfoAware
        : ISiteIdIdentifiable
    {
        /// <summary>
        /// Gets/sets the facility.
        /// </summary>
        string Facility
        {
            // Here Facility is a string, not an IFacility object as in IFacilityAware.
            get; set;
        }
    }
}
