/*
 * Declares the shape of a radiology report row: a brief report that is also a site-aware,
 * protocol-aware row. It carries a timestamp, procedure name, reason for study, status, CPT code
 * and clinical history, impression and report text.
 */
using System;

using veldania.med.mdo.site;
using veldania.med.garrolor.util;

using veldania.med.mdo.dates;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface IRadiologyReport : IBriefReport, IMdoRow, IFacilityInfoAware,IProtocolAware
	{
		IMdoDate Timestamp { get; set; }
		string ProcedureName { get; set; }
		string ReasonForStudy { get; set; }
		string Status { get; set; }
		string CptCode { get; set; }
        String ClinicalHx { get; set; }
        String Impression { get; set; }
        String Report { get; set; }
    }
}
