using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	///* <pre>
	///* STATUS (of a prescription)
	///*         note: the use of "status" here is to describe a single prescription.
	///*
	///*      non-outpatient:
	///*         pending, outstanding, discontinued, expired.
	///*      outpatient:
	///*         active, expired, never filled, refill cancelled, discontinued (by outpatient pharmacy).
	///*
	///*  outstanding      =  to be signed by physician in hospital
	///*  on-call          =  pending
	///*  rejected         =  n/a non outpatient
	///*  active           =  current
	///*  discontinued     =  n/a non outpatient
	///*  expired          =  messy concept applying to both inpatient and outpatient meds
	///*  never filled     =
	///*  refill cancelled =
	///* </pre>
    /// </summary>
	public interface IMedication : IBasicMedication
	{
		/// <summary>
		/// PharmacyId is separate from the Id inherited through IMdoRow.
		/// </summary>
		string PharmacyId
		{
			set;
			get;
		}
		IOrder Order
		{
			set;
			get;
		}
		/// <summary>
		/// IsActive, IsPending and IsInactive are get-only; the interface does not make them
		/// mutually exclusive or cover every status.
		/// </summary>
		bool IsActive
		{
			get;
		}
		bool IsPending
		{
			get;
		}
		bool IsInactive
		{
			get;
		}
		/// <summary>
		/// Refills is a string, not a count, so values need not be numeric.
		/// </summary>
		string Refills
		{
			set;
			get;
        }
        IVisitType VisitType
        {
            set;
            get;
        }
        IMedicationType MedicationType
        {
            set;
            get;
        }
        /// <summary>
        /// SrvSeq is a plain read-write string with no format stated.
        /// </summary>
        string SrvSeq
        {
            set;
            get;
        }
	}
}
