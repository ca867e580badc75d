namespace veldania.med.mdo
{
    /// <summary> </summary>
    [System.Serializable]
    public class LabResult : ILabResult
    {
        /// <summary> Flag/warning for this lab result</summary>
        /// <param name="flag">
        /// Implementations are required to treat a value of ' ' as if it means 'no flag'
        /// </param>
        /// <returns> char
        /// </returns>
        public char Flag
        {
            get
            {
                return _flag;
            }

            set
            {
                _flag = value;
            }
        }
        /// <summary> Get test info for this result</summary>
        /// <param name="theTest">
        /// </param>
        /// <returns> LabTest
        /// </returns>
        public ILabTest Test
        {
            get
            {
                return _labTest;
            }

            set
            {
                _labTest = value;
            }

        }

        /// <summary> The value itself.. probably has pre-pended flags and signs in it so be careful</summary>
        /// <param name="theValue">
        /// </param>
        /// <returns> String
        /// </returns>
        public string Value
        {
            get
            {
                // Returned as received. It may carry leading flag or sign characters, so strip
                // them before treating it as a number.
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        protected ILabTest _labTest;

        /// <summary>
        /// A space is the 'no flag' value, so a new result reports no flag until one is set.
        /// </summary>
        protected char _flag = ' ';

        protected string _value;
    }
}
