
namespace veldania.med.mdo {
    [System.Serializable]
    public class NamedIdentifiable : INamedIdentifiable {
        protected string _id;
        protected string _name;
        
        /// <summary>
        /// Leaves id and name null. Both properties are get-only, so only subclasses can fill them,
        /// through the protected fields.
        /// </summary>
        public NamedIdentifiable () {
        }
        
        /// <summary>
        /// Constructs a new @see NamedIdentified with given non-null id and name.
        /// </summary>
        /// <param name="id">the new id.</param>
        /// <param name="name">the new name.</param>
        public NamedIdentifiable ( string id, string name ) {
            _id = id;
            _name = name;
        }
        
        /// <summary>
        /// Obtains the name.
        /// </summary>
        /// <returns>the name.</returns>
        virtual public string Name {
            get {
                return _name;
            }
        }
        
        /// <summary>
        /// Obtains the id.
        /// </summary>
        /// <returns>the id.</returns>
        virtual public string Id {
            get {
                return _id;
            }
        }
    }
}
