/*
 * Declares retrieval of family, social and other histories and of questionnaires for a report
 * request, each returned as a non-generic list.
 */
using System.Collections;

namespace veldania.med.mdo.dao
{
	public interface IHistQuestFormsDao
	{
		IList getFamilyHistories(IReportRequest reportRequest);
		IList getSocialHistories(IReportRequest reportRequest);
		IList getOtherHistories(IReportRequest reportRequest);
		IList getQuestionnaires(IReportRequest reportRequest);
	}
}
