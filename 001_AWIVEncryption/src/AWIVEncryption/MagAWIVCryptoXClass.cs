/*
 * Binds the COM class with the given CLSID to managed code. Because of ComImport, constructing it
 * creates the unmanaged object, and each extern method forwards through COM to that object. The
 * events interface named in ComSourceInterfaces lets managed handlers attach through connection
 * points.
 */
using System.Runtime.InteropServices;
namespace AWIVEncryption { 
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BDF2CF24-5759-41A5-B96A-A7AE8EAC25E7")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("AWIVEncryption.IMagAWIVCryptoXEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(34)))]
    public class MagAWIVCryptoXClass : IMagAWIVCryptoX, MagAWIVCryptoX, IMagAWIVCryptoXEvents_Event {
        
        /// <summary>
        /// These members have no managed body: InternalCall with extern makes the runtime dispatch
        /// them through the interop layer, using the same dispatch IDs as IMagAWIVCryptoX.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object EncryptString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClearText);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object DecryptString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EncryptedText);
    }
}
