/*
 * Imports by GUID the interface that .NET code creates with new, which CoClass maps to
 * MagAWIVCryptoXClass, joining IMagAWIVCryptoX with the event interface.
 */
using System.Runtime.InteropServices;
namespace AWIVEncryption { 
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0E728CE5-3518-4C87-B183-5A58AEC2C1E9")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(MagAWIVCryptoXClass))]
    public interface MagAWIVCryptoX : IMagAWIVCryptoX, IMagAWIVCryptoXEvents_Event {
    }
}
