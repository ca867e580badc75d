using System;

namespace veldania.med.namingdirectory.exceptions
{
    /// <summary>
    /// Root of the Nds exception family below; it adds only a stack trace string.
    /// </summary>
    public class CommonServicesException : Exception 
    {
        public string fullStackTrace;       
    }
}
