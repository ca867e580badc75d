/*
 * Cytology lab result that adds a report date and supplemental report text to what AbstractLab
 * holds. The text starts empty and the date starts null.
 */
using System;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{

	/// <summary>
	/// Title:        MDWS
	/// Description:  MDWS
	/// </summary>
	public class Cytology : AbstractLab, veldania.med.mdo.ICytology
	{
		
				
		private IMdoDate reportDate;
		
		public IMdoDate ReportDate
		{
			get { return reportDate; }
			set { reportDate = value; }
		}
	
	
        public String SupplementalRpt
		{
			get { return supplementalRpt; }
			set { supplementalRpt = value; }
		}
		private String supplementalRpt = "";
		public Cytology()
		{
		}
	}
}
