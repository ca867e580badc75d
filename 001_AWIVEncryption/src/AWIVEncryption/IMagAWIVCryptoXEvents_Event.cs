/*
 * Hidden from COM, it links the empty event source interface to its event provider, so .NET code
 * sees no events through it.
 */
using System.Runtime.InteropServices;
namespace AWIVEncryption { 
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(IMagAWIVCryptoXEvents), typeof(IMagAWIVCryptoXEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(16)))]
    public interface IMagAWIVCryptoXEvents_Event {
    }
}
