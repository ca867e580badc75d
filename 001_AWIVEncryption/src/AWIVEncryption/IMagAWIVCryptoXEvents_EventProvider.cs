/*
 * Takes an object that must be a COM connection point container and finds its connection point for
 * one events interface, which a GUID built from raw bytes identifies. It also prepares a list to
 * hold event sink helpers. The connection point and list are set only in Init, not in the
 * constructor.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace AWIVEncryption { 
    
    internal sealed class IMagAWIVCryptoXEvents_EventProvider : IMagAWIVCryptoXEvents_Event, System.IDisposable {
        
        // Private Variables
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        // Construction
        public IMagAWIVCryptoXEvents_EventProvider(object pObj) {
            // The cast throws InvalidCastException when pObj does not expose
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pObj));
        }
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            System.Guid tmpGuid = new System.Guid(new byte[] {
                        152,
                        220,
                        232,
                        190,
                        133,
                        20,
                        26,
                        79,
                        143,
                        148,
                        189,
                        67,
                        232,
                        140,
                        68,
                        1});
            // If the container has no connection point for that interface, the failing HRESULT is
            // raised as an exception, and the connection point and list stay unset.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pCP);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Dispose only suppresses finalization and does not touch the connection point or the
        /// helper list.
        /// </summary>
        public void Dispose() {
            System.GC.SuppressFinalize(this);
        }
    }
}
