using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary></summary>
	public class IcdRpt : AbstractClinicalData, IIcdRpt
	{
		protected IMdoDate _timestamp;
		
		protected string _name;
		
		protected string _code;
		
		/// <summary> be sure to set siteId, siteName on the way in!</summary>
		/// <returns> IMdoDate
		/// 
		/// </returns>
		public IMdoDate Timestamp
		{
			// Plain holder for a dated ICD record; all three fields stay null until set.
			get
			{
				return ((IMdoDate) _timestamp);
			}
			
			set
			{
				_timestamp = value;
			}
			
		}


		/// <summary> The specific procedure given</summary>
		/// <returns> String
		/// </returns>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

	    /// <summary> Needs some form of linking.... PTF file??? GAH!</summary>
		/// <returns> String
		/// </returns>
		public string IcdCode
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
			
		}
	}
}
namespace veldania.med.mdo.dao.vista
{
	
	/// <summary> This is a class that contains constants for VistA domain concepts</summary>
	public class VistaConstants
	{
		
		/// <summary>Used to figure out whether it is string or not</summary>
		public const string AUTH_OKAY = "1";
		
		/// <summary>
		/// Distinct integer codes from 1 to 5; keep each value unique so they can be told apart.
		/// </summary>
		public const int LITERAL = 1;
		public const int REFERENCE = 2;
		public const int LIST = 3;
		public const int WORDPROC = 4;
		public const int EMPTY = 5;
	}
}
