/*
 * Extends Report with an imaging case number and a status string, both stored and returned without
 * checks.
 */
namespace veldania.med.mdo
{
	using System;
	
	/// <summary> </summary>
	[Serializable]
	public class ImagingReport : Report, IImagingReport
	{
		public int CaseNum
		{
			get
			{
				return _caseNum;
			}
			
			set
			{
				_caseNum = value;
			}
			
		}
		public string Status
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
		/// <summary>
		/// Holds -1 until CaseNum is set.
		/// </summary>
		protected int _caseNum = - 1;
		
		protected string _status;
	}
}
