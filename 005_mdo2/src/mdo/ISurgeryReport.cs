/*
 * Declares a surgery report with procedure, specialty, surgeon, status, pre- and post-operative
 * diagnoses, lab work, full text and an IEN string. It has three timestamps: its own, dictation
 * and transcription. Unlike the radiology report, it does not extend IMdoRow.
 */
using veldania.med.mdo.site;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface ISurgeryReport : IBriefReport, IFacilityInfoAware,IProtocolAware
	{
		IMdoDate Timestamp {	get; set; }
        string Procedure {	get; set; }
		string Specialty {	get; set; }
		string Surgeon {	get; set; }
		string Status {	get; set; }
		string PreOpDx {	get; set; }
        string PostOpDx { get; set; }
        string LabWork {	get; set; }
        IMdoDate DictationTimestamp { get; set; }
        IMdoDate TranscriptionTimestamp { get; set; }
        string Text {get; set;}
        string IEN {get; set;}
    }
}
