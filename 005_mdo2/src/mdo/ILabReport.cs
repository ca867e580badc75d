using veldania.med.mdo.site;
using veldania.med.mdo.person;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> * Represents a VistA(sm) Lab report.  Contains results and associated dates and test identifiers
	/// </summary>
	public interface ILabReport
	{
		string Accession
		{
			set;
			get;
		}
		string Provider
		{
			set;
			get;
		}
		/// <summary>
		/// Results is a settable array; nothing here rules out null or empty.
		/// </summary>
		ILabResult[] Results
		{
			set;
			get;
		}
		string SiteId
		{
			set;
			get;
		}
		/// <summary>
		/// Specimen is an INamedIdentifiable here, not a string as in ILabOrder.
		/// </summary>
		INamedIdentifiable Specimen
		{
			set;
			get;
		}
		string Text
		{
			set;
			get;
		}
		IMdoDate Timestamp
		{
			set;
			get;
		}
	}
}
