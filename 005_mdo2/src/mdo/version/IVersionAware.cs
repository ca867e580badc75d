using System;

namespace veldania.med.mdo.version
{
    /// <summary>
    /// Interface to make objects aware of versions and set version context based on 
    /// other objects.
    /// </summary>
    public interface IVersionAware
    {
        /// <summary>
        /// Gets/Sets the version.
        /// </summary>
        IVersion Version
        {
            // Setting Version changes the version context this object reads from.
            get; set;
        }
    }
}
