/*
 * Carries an alert's forwarding info, details, location, message, patient, urgency and timestamp
 * as simple virtual read-write properties. String fields start empty rather than null, but the
 * timestamp stays null until set, so callers formatting it must check it first.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// An alert.
	/// </summary>
	public class Alert : IAlert
	{
		private string forwardInfo = "";
		private string info = "";
		private string location = "";
		private string message = "";
		private string patient = "";
		private string urgency = "";
		/// <summary>
		/// Unlike the string fields this has no default, so it is null on a new alert.
		/// </summary>
		private IMdoDate timestamp;


#region properties

		public virtual string ForwardInfo
		{
			get {
				return this.forwardInfo;
			}
			set {
				this.forwardInfo = value;
			}
		}

		
		public virtual string Info
		{
			get {
				return this.info;
			}
			set {
				this.info = value;
			}
		}


		public virtual string Location
		{
			get {
				return this.location;
			}
			set {
				this.location = value;
			}
		}


		public virtual string Message
		{
			get {
				return this.message;
			}
			set {
				this.message = value;
			}
		}


		public virtual string Patient
		{
			get {
				return this.patient;
			}
			set {
				this.patient = value;
			}
		}


		public virtual IMdoDate Timestamp
		{
			get {
				return this.timestamp;
			}
			set {
				this.timestamp = value;
			}
		}
		
		
		public virtual string Urgency
		{
			get {
				return this.urgency;
			}
			set {
				this.urgency = value;
			}
		}
#endregion
	}
}
