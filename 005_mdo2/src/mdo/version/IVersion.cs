using System;

namespace veldania.med.mdo.version
{
    /// <summary>
    /// A normal version. 
    /// Typical version elements are major, minor, revision, and build.
    /// </summary>
    /// <version>1.0</version>
    public interface IVersion 
        : IComparable
    {

        /// <summary>
        /// Gets the major version.
        /// </summary>
        /// <value></value>
        /// <returns>An int - the major version.</returns>
        int Major
        {
            get;
        }

        /// <summary>
        /// Gets the minor version.
        /// </summary>
        /// <value></value>
        /// <returns>An int - the minor version.</returns>
        int Minor
        {
            // A minor version only refines a version within the same Major.
            get;
        }

        /// <summary>
        /// Gets the version revision.
        /// </summary>
        /// <value></value>
        /// <returns>An int - the revision.</returns>
        int Revision   
        {
            // Revision ranks below Minor and above Build.
            get;
        }

        /// <summary>
        /// Gets the version build.
        /// </summary>
        /// <value></value>
        /// <returns>An int - the build.</returns>
        int Build    
        {
            // Build is the least significant component.
            get;
        }
    }
}
