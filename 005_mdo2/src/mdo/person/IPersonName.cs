namespace veldania.med.mdo.person
{
    /// <summary>
    /// Describes a name of a person.
    /// </summary>
    public interface IPersonName
    {
        /// <summary>
        /// Gets the first name of the person.
        /// </summary>
        /// <value>A string - the first name of the person.</value>
        string FirstName
        {
            // All name members are read-only, so a name is fixed once built.
            get;
        }

        /// <summary>
        /// Gets the last name of the person.
        /// </summary>
        /// <value>A string - the last name of the person.</value>
        string LastName
        {
            get;
        }

        /// <summary>
        /// Gets the middle names of the person (if any).
        /// </summary>
        /// <value>A string[] - the middle names</value>
        string[] MiddleNames
        {
            // The interface does not say whether "none" is an empty array or null, so callers
            // should handle both.
            get;
        }

        /// <summary>
        /// Gets the name prefixes of the person (if any).
        /// </summary>
        /// <value>A string[] - the name prefixes</value>
        string[] Prefixes
        {
            // The same empty-or-null question applies here as for MiddleNames.
            get;
        }

        /// <summary>
        /// Gets the suffixes to the name of the person (if any).
        /// </summary>
        /// <value>A string[] - the suffixes</value>
        string[] Suffixes
        {
            // The same empty-or-null question applies here as for MiddleNames.
            get;
        }

    }
}
