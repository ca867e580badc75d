/*
 * Extends the basic lab model with report-level fields such as clinical history, diagnosis,
 * pathologist, releaser and modification markers. Each is a virtual read-write property over a
 * protected field that starts as an empty string.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;
using veldania.med.mdo.version;

namespace veldania.med.mdo
{
	/// <summary>
	/// Abstract details common to the Lab reports.
	/// </summary>
	public abstract class AbstractLab : AbstractBasicLab
	{
		protected string clinicalHx = "";
		protected string diagnosis = "";
		protected string miscellaneous = "";
		protected string pathologist = "";
		protected string releaser = "";
		protected string reportModified = "";
		protected string SRreportModified = "";
		

#region properties

		public virtual string ClinicalHx
		{
			get {
				return this.clinicalHx;
			}
			set {
				this.clinicalHx = value;
			}
		}

		
		public virtual string Diagnosis
		{
			get {
				return this.diagnosis;
			}
			set {
				this.diagnosis = value;
			}
		}

		
		public virtual string Miscellaneous
		{
			get {
				return this.miscellaneous;
			}
			set {
				this.miscellaneous = value;
			}
		}

		
		public virtual string Pathologist
		{
			get {
				return this.pathologist;
			}
			set {
				this.pathologist = value;
			}
		}


		public virtual string Releaser
		{
			get {
				return this.releaser;
			}
			set {
				this.releaser = value;
			}
		}


		public virtual string ReportModified
		{
			get {
				return this.reportModified;
			}
			set {
				this.reportModified = value;
			}
		}


		/// <summary>
		/// This property reads and writes the SRreportModified field, whose name differs from the
		/// property's only in letter case. A subclass that writes the field directly changes what
		/// this property returns.
		/// </summary>
		public virtual string SrReportModified
		{
			get {
				return SRreportModified;
			}
			set {
				this.SRreportModified = value;
			}
		}
#endregion


	}
}
