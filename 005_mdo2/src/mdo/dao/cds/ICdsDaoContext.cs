using Antlr.StringTemplate;

namespace veldania.med.mdo.dao.cds {
	/**
	 * The settings a CDS DAO reads with: per domain the VHIM handling parameters and error factory, the filter
	 * templates, the error tag and tolerance, and the VHIM reader.
	 */
	public interface ICdsDaoContext : IDaoContext {
		VhimHandlingParameters AllergyParams { get; }
		VhimHandlingParameters RxopParams { get; }
		VhimHandlingParameters RxopDetailParams { get; }
		VhimHandlingParameters VitalParams { get; }
		IErrorFactory AllergyErrorFactory { get; }
		IErrorFactory RxopErrorFactory { get; }
		IErrorFactory VitalsErrorFactory { get; }
		/// <summary>
		/// The name has no angle brackets. The DAO wraps it as an open and a close tag and searches
		/// responses for that text.
		/// </summary>
		string ErrorTagName { get; }
		StringTemplateGroup FilterTemplateGroup { get; }
		/// <summary>
		/// When true, a response holding an error section is still parsed instead of returning
		/// error rows.
		/// </summary>
		bool IsErrorTolerant { get; }
		IVhimReadable VhimReader { get; }
	}
}
