/*
 * An event sink that is handed to a COM connection point. ClassInterfaceType.None exposes only its
 * events interface to COM, and FHidden keeps it out of type-library browsing.
 */
using System.Runtime.InteropServices;
namespace AWIVEncryption { 
    /// <summary>
    /// IMagAWIVCryptoXEvents_SinkHelper
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IMagAWIVCryptoXEvents_SinkHelper : IMagAWIVCryptoXEvents {

        /// <summary>
        /// Holds the cookie that Advise returns, which Unadvise needs later, and zero means not yet
        /// advised.
        /// </summary>
        public int m_dwCookie;
        
        internal IMagAWIVCryptoXEvents_SinkHelper() {
            this.m_dwCookie = 0;
        }
    }
}
