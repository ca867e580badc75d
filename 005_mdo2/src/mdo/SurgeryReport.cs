/*
 * Holds a surgery case's report on top of BriefReport: its IEN, timestamp, procedure, specialty,
 * surgeon, status, PreOpDx, PostOpDx, lab work, dictation and transcription times, and text. Each
 * property is a virtual get/set over its own protected field, with no checks or conversions, so
 * null passes through unchanged and subclasses may override any accessor.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// A surgery report: the case's header and its text.
	/// </summary>
	public class SurgeryReport : BriefReport, ISurgeryReport
	{
		protected string ien;
		protected IMdoDate timestamp;
		protected string procedure;
		protected string specialty;
		protected string surgeon;
		protected string status;
		protected string preOpDx;
		protected string postOpDx;
		protected string labWork;
		/// <summary>
		/// The dictation and transcription times are kept apart from Timestamp, and nothing here
		/// orders or checks them against each other.
		/// </summary>
		protected IMdoDate dictationTimestamp;
		protected IMdoDate transcriptionTimestamp;
		protected string text;

		public virtual string IEN {
			get { return ien; }
			set { ien = value; }
		}
		public virtual IMdoDate Timestamp {
			get { return timestamp; }
			set { timestamp = value; }
		}
		public virtual string Procedure {
			get { return procedure; }
			set { procedure = value; }
		}
		public virtual string Specialty {
			get { return specialty; }
			set { specialty = value; }
		}
		public virtual string Surgeon {
			get { return surgeon; }
			set { surgeon = value; }
		}
		public virtual string Status {
			get { return status; }
			set { status = value; }
		}
		public virtual string PreOpDx {
			get { return preOpDx; }
			set { preOpDx = value; }
		}
		public virtual string PostOpDx {
			get { return postOpDx; }
			set { postOpDx = value; }
		}
		public virtual string LabWork {
			get { return labWork; }
			set { labWork = value; }
		}
		public virtual IMdoDate DictationTimestamp {
			get { return dictationTimestamp; }
			set { dictationTimestamp = value; }
		}
		public virtual IMdoDate TranscriptionTimestamp {
			get { return transcriptionTimestamp; }
			set { transcriptionTimestamp = value; }
		}
		public virtual string Text {
			get { return text; }
			set { text = value; }
		}
	}
}
