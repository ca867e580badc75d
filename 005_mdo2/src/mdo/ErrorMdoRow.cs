using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary> A type used by the MDO during certain cases where we need to send back a
	/// message more complex the some strings. An example is a site in a grouped
	/// list failed to return a value, in which case, we carry the error message
	/// encapsulated within an error row.
	/// </summary>
	public class ErrorMdoRow : AbstractClinicalNamedData, ITextField
	{
        /// <summary>
        /// The setters discard assignments, so this row always reports both detail available and
        /// error status.
        /// </summary>
        override public bool IsDetailAvailable
        {
            get { return true; }
            set {}
        }
        override public bool IsErrorEntry
        {
            get { return true; }
            set {}
        }
        public string Text
        {
            get { return _text; }
            set { this._text = value; }
        }
        
		protected string _text;
	}
}
