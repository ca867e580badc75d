using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary> * Represents a single Procedures on File Report as rendered
	/// </summary>
	public interface IMedProcReport : INamedIdentifiable, IMdoRow, ITextField
	{
		/// <summary>
		/// Summary is separate from the text members inherited from ITextField.
		/// </summary>
		IMdoDate Timestamp
		{
			set;
			get;
		}
        string Summary
        {
            get;
            set;
        }
	}
}
