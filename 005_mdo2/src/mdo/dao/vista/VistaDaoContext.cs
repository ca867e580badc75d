using System;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>Implementation of <see cref="IDaoContext" />, with special property for VISTA protocol.
	/// </summary>
	public class VistaDaoContext : DaoContext, IVistaDaoContext
	{
		/// <summary>
		/// Constant value for the DEFAULT_TIMEOUT.
		/// </summary>
		protected const int DEFAULT_TIMEOUT = 120000;

		protected System.Type _daoType = null;
		/// <summary>
		/// Null until set.
		/// </summary>
		protected string _emptyElecMicroReportPattern;
		protected bool _mpiErrorTolerant = false;
		/// <summary>
		/// Each instance gets its own default name format, which PersonNameFormat can replace.
		/// </summary>
		protected veldania.med.garrolor.util.IFormat _nameFormat = 
			new veldania.med.mdo.parsing.format.DefaultPersonNameFormat();
		/// <summary>
		/// Null until set, not an empty array.
		/// </summary>
		protected string[] _toleratedMpiErrors = null;

		public VistaDaoContext() : base()
		{
			// These assignments replace whatever DaoContext set. Every constructor passes through
			// here, so the timeout and context are always the Vista defaults unless changed
			// afterwards.
			_timeout = DEFAULT_TIMEOUT;
			_protocol = "VISTA";
			_context = "OR CPRS GUI CHART";
		}

		/// <summary>
		/// Constructor overload which sets the protocol to something 
		/// other than the default of VISTA.
		/// </summary>
		/// <param name="protocol">
		/// The protocol.
		/// </param> 
		public VistaDaoContext(string protocol) : this()
		{
				// this() has already run, so the timeout and context keep the Vista defaults and
				// only the protocol is replaced.
				Protocol = protocol;
		}

		/// <summary>
		/// The type of DaoFactory class to use when instantiate object DAOs.
		/// </summary>
		public virtual System.Type DaoType
		{
			get { return _daoType; }
			set { _daoType = value; }
		}

		/// <summary>
		/// Regex pattern which describes an EKG report with no data to check.  For 
		/// example: "Requested Study was Not Found.".
		/// </summary>
		public virtual string EmptyElecMicroReportPattern
		{
			get { return _emptyElecMicroReportPattern; }
			set { _emptyElecMicroReportPattern = value; }
		}

		/// <summary>
		/// Whether or not this context should throw an exception when a patient
		/// is not found in the Vista MPI (don't throw if a <b>TRUE</b> is 
		/// encountered).
		/// </summary>
		public virtual bool IsMpiErrorTolerant
		{
			get { return _mpiErrorTolerant; }
			set { _mpiErrorTolerant=value; }
		}

		/// <summary>
		/// Gets the name format implementation to use for parsing persons from 
		/// this service's format.  For example, name formats may be available 
		/// for DoD, for Vista, or for an ADO system.
		/// </summary>
		public virtual veldania.med.garrolor.util.IFormat PersonNameFormat
		{
			get { return _nameFormat; } 
			set { _nameFormat = value; }
		}

		/// <summary>
		/// Sets an array of tolerated MPI error messages.  If a Vista MPI-related 
		/// call is performed and it yields an error, then that error message 
		/// will be checked against members of this array.  If this 
		/// DaoContext instance <b>is not</b> configured as MPI error tolerant, 
		/// then the configured error messages, when encountered, shall 
		/// result in thrown exceptions from the DAO as if they were critical 
		/// business errors.
		/// </summary>
		public virtual string[] ToleratedMpiErrors
		{
			get { return _toleratedMpiErrors; }
			set { _toleratedMpiErrors = value; }
		} 
	}
}
