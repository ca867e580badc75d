using System;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// What the query runner loads: a property (method) of the multi-site DAO for a patient and user.
	/// </summary>
	public interface IReportQueryParameters : IRequestIdentifiable, IDisposable
	{
		/// <summary>
		/// This is disposable, so whoever creates it should dispose of it once the query has run.
		/// </summary>
		IMultiSiteDAO Dao { get; }
		string Method { get; }
		IPropertyParameters MethodParameters { get; }
		IPatient Patient { get; }
		IUser User { get; }
	}
}
