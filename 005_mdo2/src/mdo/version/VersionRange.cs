namespace veldania.med.mdo.version
{
    /// <summary>
    /// Represents the range from an ordered set by defining the lowest and highest
    /// values within that set.
    /// 
    /// @version 2.0
    /// </summary>

    public class VersionRange : IVersionRange
    {
        public IVersion Lowest
        {
            get
            {
                return lowest;                
            }
        }

        public IVersion Highest
        {
            get
            {
                return highest;                
            }
        }

        protected IVersion lowest;
        
        protected IVersion highest;
        
        // Notes from C0B
        // ---------------------------------------------------------------------
        // Parameters *not* in order noted in member list
        // ---------------------------------------------------------------------
        
        public VersionRange(IVersion lowest, IVersion highest)
        {
            // The references are stored as given. Neither bound is checked for null or order, so
            // Lowest can exceed Highest if the caller swaps them.
            this.lowest = lowest;
            this.highest = highest;
        }
    }
}
