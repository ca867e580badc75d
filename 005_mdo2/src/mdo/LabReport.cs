namespace veldania.med.mdo
{
    using veldania.med.mdo.dates;
    using System;

    /// <summary>Represents lab data for a particular specimen</summary>
    [Serializable]
    public class LabReport : ILabReport
    {
        /// <summary>Tell me the accession/ID</summary>
        /// <returns> String
        /// </returns>
        public virtual System.String Accession
        {
            // The class is marked Serializable, so every object placed in these fields (results,
            // specimen, timestamp) must itself be serializable for the report to serialize.
            get
            {
                return _accession;
            }

            set
            {
                _accession = value;
            }
        }

        /// <summary>Tell me the provider.. </summary>
        /// <returns> String
        /// </returns>
        public virtual System.String Provider
        {
            get
            {
                return _provider;
            }

            set
            {
                _provider = value;
            }

        }

        /// <summary>
        /// Each individual lab test and results
        /// </summary>
        /// <returns> LabResult[]
        /// </returns>
        public virtual ILabResult[] Results
        {
            get
            {
                // The array is stored and returned by reference. Each element pairs one test with
                // its result, and the array may be null or empty.
                return _results;
            }

            set
            {
                _results = value;
            }
        }

        /// <summary>What is the specimen ID</summary>
        /// <returns> String
        /// </returns>
        public virtual string SiteId
        {
            get
            {
                return _siteID;
            }

            set
            {
                _siteID = value;
            }
        }

        /// <summary>What does this report apply to?  Specimens or Labs?</summary>
        /// <returns> String
        /// </returns>
        public virtual INamedIdentifiable Specimen
        {
            get
            {
                return _specimen;
            }

            set
            {
                _specimen = value;
            }
        }

        /// <summary>What does this report apply to?  Specimens or Labs?</summary>
        /// <returns> String
        /// </returns>
        public virtual string Text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = value;
            }
        }

        /// <summary>Tell me what the timeStamp for this report is?</summary>
        /// <returns> IMdoDate
        /// </returns>
        public virtual IMdoDate Timestamp
        {
            get
            {
                // Report time; null until set.
                return _timestamp;
            }

            set
            {
                _timestamp = value;
            }
        }

        private string _accession;
        private string _provider;
        private ILabResult[] _results;
        private string _siteID;
        private INamedIdentifiable _specimen;
        private string _text;
        private IMdoDate _timestamp;
    }
}
