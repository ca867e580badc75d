namespace veldania.med.mdo.site
{
    /// <summary>
    /// Describes the federated sites within a single physical site. This is 
    /// sometimes called aliasing.
    /// </summary>
    public interface IFederatedFacility 
        : IFacility
        , INamedIdentifiable
    {
        /// <summary>
        /// Gets the federated identifer.
        /// </summary>
        /// <value>A string - the federated identifer.</value>
        string FederatedId 
        {
            // This is the alias identifier, kept alongside the facility's own id and name.
            get;
        }
    }
}
