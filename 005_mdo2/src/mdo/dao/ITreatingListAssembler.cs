using System.Collections.Generic;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Adds to or removes from a patient's list of treating sites.
	/// </summary>
	public interface ITreatingListAssembler
	{
		/// <summary>
		/// Works on siteData in place; entries may be added to it or removed from it.
		/// </summary>
		void AssembleRemoteData(IList<ISiteVisitData> siteData, IUser user, IPatient pt);
	}
}
