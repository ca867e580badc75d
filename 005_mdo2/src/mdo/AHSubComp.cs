using System;

namespace veldania.med.mdo {
    /// <summary>
    /// Represents a AH Sub Comp entry in the ^DIC file
    /// </summary>
    [Serializable]
    public class AHSubComp : MutableNamedIdentifiable, IAHSubComp {

        public AHSubComp () {
        }

        /// <summary>
        /// Forwards the interface Name and Id to the MutableNamedIdentifiable members, so interface
        /// callers and class callers read the same fields.
        /// </summary>
        string INamedIdentifiable.Name {
            get {
                return Name;
            }
        }

        string IIdentifiable.Id {
            get {
                return Id;
            }
        }
    }
}
