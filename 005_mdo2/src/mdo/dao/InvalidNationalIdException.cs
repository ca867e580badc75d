using System;

namespace veldania.med.mdo.dao
{
    /// <summary>
    /// Indicates that an input national Id was not valid.
    /// </summary>
    public class InvalidNationalIdException : Exception
    {
        /// <summary>
        /// default ctor.
        /// </summary>
        public InvalidNationalIdException()
            : base()
        {
        }

        /// <summary>
        /// ctor with message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidNationalIdException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// ctor with message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerEx"></param>
        public InvalidNationalIdException(String message, Exception innerEx) :
            base(message, innerEx)
        {
        }
    }
}
