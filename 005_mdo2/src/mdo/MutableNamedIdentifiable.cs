using System;

namespace veldania.med.mdo {
    
    [Serializable]
    public class MutableNamedIdentifiable : NamedIdentifiable {
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public MutableNamedIdentifiable () {
        }

        /// <summary>
        /// Constructs a new @see MutableNamedIdentifiable with given non-null id and name.
        /// </summary>
        /// <param name="id">the new id.</param>
        /// <param name="name">the new name.</param>
        public MutableNamedIdentifiable ( String id, String name ) : 
                base (id, name ) {
        }

        /// <summary>
        /// Because the member uses new rather than override, code holding a NamedIdentifiable
        /// reference uses the base Id, not this setter. The setter writes _id directly and accepts
        /// null.
        /// </summary>
        virtual new public string Id {
            get {
                return base.Id;
            }
            set {
                _id = value;
            }
        }

        /// <summary>
        /// This works the same way as Id. It hides the base Name and stores any value, including
        /// null, straight into _name.
        /// </summary>
        virtual new public string Name {
            get {
                return base.Name;
            }
            set {
                _name = value;
            }
        }
    }
}
