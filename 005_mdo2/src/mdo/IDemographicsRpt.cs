/*
 * Declares a read/write demographics row with name, SSN, gender, religion, marital status, race,
 * ethnicity, sensitivity, home phone and home address strings. It also has NokName,
 * NokRelationship and NokAddress strings, and DOB is its only IMdoDate.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IDemographicsRpt : IMdoRow
	{
		string Name
		{
			set;
			get;
		}
		string SSN
		{
			set;
			get;
		}
		string Gender
		{
			set;
			get;
		}
		IMdoDate DOB
		{
			set;
			get;
		}
		string Religion
		{
			set;
			get;
		}
		string MaritalStatus
		{
			set;
			get;
		}
		string HomePhone
		{
			set;
			get;
		}
		string HomeAddress
		{
			set;
			get;
		}
		string Race
		{
			set;
			get;
		}
		string Ethnicity
		{
			set;
			get;
		}
		string NokName
		{
			set;
			get;
		}
		string NokRelationship
		{
			set;
			get;
		}
		string NokAddress
		{
			set;
			get;
		}
		string Sensitivity
		{
			set;
			get;
		}
	}
}
