/*
 * Holds one nutritional assessment as clinical data: a timestamp and the assessment text, each
 * stored and returned unchanged.
 */
using veldania.med.mdo.dates;
namespace veldania.med.mdo
{
	/// <summary>  </summary>
	public class NutritionalAssessment : AbstractClinicalData, INutritionalAssessment
	{
		/// <summary>  </summary>
		public IMdoDate Timestamp
		{
			get
			{
				// The field already has this type, so the cast changes nothing.
				return ((IMdoDate) _timestamp);
			}
			
			set
			{
				_timestamp = value;
			}
			
		}
		/// <summary>  </summary>
		public System.String Assessment
		{
			get
			{
				return _assessment;
			}
			
			set
			{
				_assessment = value;
			}
			
		}
		
		protected IMdoDate _timestamp;
		
		protected System.String _assessment;
	}
}
