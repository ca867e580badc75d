namespace veldania.med.mdo.site
{
    /// <summary>
    /// The notion of a facility.
    /// </summary>
    public interface IFacility
        : veldania.med.mdo.INamedIdentifiable
    {
        /// <summary>
        /// The facility's full name, alongside the name from INamedIdentifiable.
        /// </summary>
        string LongName
        {
            get;
        }

        string[] Disclaimers
        {
            get;
        }

    }
}
