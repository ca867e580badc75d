/*
 * Declares an alert with read/write strings for message, patient, location, urgency, info and
 * forwarding info, plus an IMdoDate timestamp.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IAlert
	{
		string ForwardInfo
		{
			set;
			get;
		}
		string Info
		{
			set;
			get;
		}
		string Location
		{
			set;
			get;
		}
		string Message
		{
			set;
			get;
		}
		string Patient
		{
			set;
			get;
		}
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Urgency
		{
			set;
			get;
		}
	}
}
