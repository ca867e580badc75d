namespace veldania.med.mdo.sort
{
    /// <summary>
    /// Indicates direction to assist a sort routine.
    /// </summary>
    /// <version>1.0</version>
    public interface IDirectionIndicator
    {
        /// <summary>
        /// Gets a value indicating whether the direction is forward.
        /// </summary>
        /// <value>true if the direction is forward, false otherwise.</value>
        bool IsForwardDirection
        {
            // False does not tell reverse from none, unlike ISortProperty.Direction, which uses 1,
            // -1 and 0.
            get;
        }

    }
}
