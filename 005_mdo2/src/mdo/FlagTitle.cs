using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// Class Flag Title
	/// </summary>
	public class FlagTitle : NamedIdentifiable, ITitle
	{
        /// <summary>
        /// The private parameterless constructor forces callers to supply an id. The two-argument
        /// constructor chains through the id constructor before it sets the name.
        /// </summary>
        private FlagTitle() 
        {}

        public FlagTitle(string id):this() 
        {
            this._id = id;
        }

        public FlagTitle(string id, string name) : this(id)
        {
            this._name = name;}
        
        public INoteHeader[] NoteHeaders
        {
            get { return _headers; }
            set { _headers = value; }
        } protected INoteHeader[] _headers;
    }
}
