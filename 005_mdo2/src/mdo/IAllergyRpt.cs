/*
 * Declares an allergy report row with message, observation type, reactants, type and an IMdoDate
 * timestamp. It also takes on the row, detail-error, detail-check and status contracts.
 */
using System;

namespace veldania.med.mdo
{
	public interface IAllergyRpt : IMdoRow, IDetailErrorAware, IDetailCheckable, IStatusAware
	{
		string Message
		{
			set;
			get;
		}
		string ObservationType
		{
			set;
			get;
		}
		string Reactants
		{
			set;
			get;
		}
		veldania.med.mdo.dates.IMdoDate Timestamp
		{
			set;
			get;
		}
		string Type
		{
			set;
			get;
		}
	}
}
