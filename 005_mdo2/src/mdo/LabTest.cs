namespace veldania.med.mdo
{
    /// <summary> </summary>
    public class LabTest : MutableNamedIdentifiable, ILabTest
    {
        /// <summary> Stores the reference range</summary>
        /// <param name="inputRange">
        /// </param>
        /// <returns> String
        /// </returns>
        public string RefRange
        {
            get
            {
                // Reference range is kept as plain text and not parsed.
                return _refRange;

            }

            set
            {
                _refRange = value;
            }

        }

        /// <summary> Stores the units for a particular lab test</summary>
        /// <param name="newUnit">
        /// </param>
        /// <returns> String
        /// </returns>
        public string Units
        {
            get
            { return _units; }
            set { _units = value; }
        }

        protected string _refRange;
        protected string _units;

        /// <summary>
        /// These explicit implementations give read-only Name and Id through the interfaces,
        /// forwarding to the members inherited from MutableNamedIdentifiable.
        /// </summary>
        string INamedIdentifiable.Name { get { return Name; } }
        string IIdentifiable.Id { get { return Id; } }
    }
}
