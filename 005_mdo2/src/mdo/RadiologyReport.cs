/*
 * Holds a radiology exam's report on top of BriefReport: its timestamp, procedure name, reason for
 * study, status, CPT code, ClinicalHx, impression and report text. Every property is a virtual
 * get/set over its own protected field, with no checks or conversions, so null or any string is
 * stored as given. Subclasses can override each accessor or set the fields directly.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// A radiology report: the exam's header and its report text.
	/// </summary>
	public class RadiologyReport : BriefReport, IRadiologyReport
	{
		protected IMdoDate timestamp;
		protected string procedureName;
		protected string reasonForStudy;
		protected string status;
		protected string cptCode;
		protected string clinicalHx;
		protected string impression;
		protected string report;

		public virtual IMdoDate Timestamp {
			get { return timestamp; }
			set { timestamp = value; }
		}
		public virtual string ProcedureName {
			get { return procedureName; }
			set { procedureName = value; }
		}
		public virtual string ReasonForStudy {
			get { return reasonForStudy; }
			set { reasonForStudy = value; }
		}
		public virtual string Status {
			get { return status; }
			set { status = value; }
		}
		public virtual string CptCode {
			get { return cptCode; }
			set { cptCode = value; }
		}
		public virtual string ClinicalHx {
			get { return clinicalHx; }
			set { clinicalHx = value; }
		}
		public virtual string Impression {
			get { return impression; }
			set { impression = value; }
		}
		public virtual string Report {
			get { return report; }
			set { report = value; }
		}
	}
}
