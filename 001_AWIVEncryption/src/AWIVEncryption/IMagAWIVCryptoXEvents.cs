/*
 * Imports by GUID an IDispatch-only COM interface that declares no methods;
 * IMagAWIVCryptoXEvents_Event names it as the COM source of its events.
 */
using System.Runtime.InteropServices;
namespace AWIVEncryption { 
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BEE8DC98-1485-4F1A-8F94-BD43E88C4401")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    public interface IMagAWIVCryptoXEvents {
    }
}
