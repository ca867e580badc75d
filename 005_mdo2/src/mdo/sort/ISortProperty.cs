namespace veldania.med.mdo.sort
{
    /// <summary>
    /// Identifies direction, forward or reverse, and a property of a domain
    /// object.
    /// </summary>
    /// <version>1.0</version>
    public interface ISortProperty
    {
        /// <summary>
        /// Gets the sort direction (1 forward, -1 reverse, 0 none).
        /// </summary>
        /// <value>An int - the direction.</value>
        int Direction
        {
            // Multiplying a comparison result by this keeps it for 1, flips it for -1 and zeroes
            // it for 0.
            get;
        }

        /// <summary>
        /// Gets the name of a property in a domain object that might be used a
        /// the criterion or a secondary criterion for sort ordering.
        /// </summary>
        /// <value>A string - the sort property.</value>
        string PropertyName
        {
            // The name must match the property names used by putSortProperty and getSortProperty.
            get;
        }
    }
}
