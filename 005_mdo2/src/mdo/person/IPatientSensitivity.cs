using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
    /// <summary>
    /// Describes the sensitivity record of a patient at a site.
    /// </summary>
    public interface IPatientSensitivity
        : ISiteIdIdentifiable
    {
        /// <summary>
        /// Gets a value indicating whether this is a sensitive record.
        /// </summary>
        /// <value></value>
        /// <returns>true if the record is sensitive, false otherwise.</returns>
        bool IsSensitive
        {
            // This is read-only, so the flag is fixed by whoever builds the record.
            get;
        }


        /// <summary>
        /// Gets a value indicating whether this was recorded in error.
        /// </summary>
        /// <value></value>
        /// <return>true if the record is an error, false otherwise.</return>
        bool IsErrorEntry
        {
            // A record entered in error still carries its other values. Callers decide whether to
            // skip it.
            get;
        }

        /// <summary>
        /// Gets/Sets the level of this record (non-sensitive - level0, cooresponds to a level
        /// of 1; level1 cooresponds to level 2, and so on).
        /// </summary>
        /// <value></value>
        /// <returns>An int - the level of this record.</returns>
        int Level
        {
            // Level is one more than the levelN name: non-sensitive (level0) is 1, and level1 is
            // 2. A non-sensitive record therefore has Level 1, not 0.
            get; set;
        }

        /// <summary>
        /// Gets/Sets the message.
        /// </summary>
        /// <value></value>
        /// <returns>A string - the message</returns>
        string Message
        {
            // This is settable, unlike the two flags above.
            get; set;
        }
    }
}
