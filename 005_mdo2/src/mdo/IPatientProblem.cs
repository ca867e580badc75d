using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> * Represents the state of a patient's problem on VistA(sm)
	/// </summary>
	public interface IPatientProblem : IMdoRow, IStatusAware
	{
		string Exposures
		{
			set;
			get;
		}
		IMdoDate ModifiedDate
		{
			set;
			get;
		}
		IMdoDate OnsetDate
		{
			set;
			get;
		}
		string NoteNarrative
		{
			set;
			get;
		}
		string Provider
		{
			set;
			get;
		}
		string ProviderNarrative
		{
			set;
			get;
        }
        /// <summary>
        /// IsAcute is a read-write bool, while the other members are strings or dates.
        /// </summary>
        bool IsAcute
        {
            get;
            set;
        }
	}
}
