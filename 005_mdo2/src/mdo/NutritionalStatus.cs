using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> Nutritional Status Reports</summary>
	public class NutritionalStatus : AbstractClinicalData, INutritionalStatus
	{
		/// <summary> </summary>
		/// <returns> IMdoDate
		/// </returns>
		public IMdoDate Timestamp
		{
			get
			{
				return _timestamp;
			}
			
			set
			{
				_timestamp = value;
			}
			
		}
		/// <summary> this could be exactly the information necessary</summary>
		/// <returns> String (29.1, &lt;25 mg/l, etc)
		/// </returns>
		public System.String Status
		{
			get
			{
				return _status;
			}
			
			set
			{
				_status = value;
			}
			
		}
		
		protected IMdoDate _timestamp;
		
		protected System.String _status;
	}
}
