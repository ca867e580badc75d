/*
 * Declares an identifiable, text-bearing, status-aware order. Its read/write values are a chart
 * revision, a duration interval, a flag, a group, a provider, an integer signature, and verifying
 * clerk and nurse strings.
 */
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary> * The interface for pre-VistA(sm) Orders
	/// </summary>
	public interface IOrder : IIdentifiable, ITextField, IStatusAware
	{
        string ChartRev { get; set; }

        veldania.med.mdo.dates.ITimeInterval Duration { get; set; }

        bool Flag { get; set; }

        INamedIdentifiable Group { get; set; }

        veldania.med.mdo.person.IPerson Provider { get; set; }

        int Signature { get; set; }

        string VerClerk { get; set; }
        string VerNurse { get; set; }
	}
}
