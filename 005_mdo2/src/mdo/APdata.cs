/*
 * Holds anatomic pathology report fields as plain read-write properties with no validation. Each
 * string field starts as an empty string rather than null, and the not-verified flag starts false,
 * so a new instance can be read without null checks.
 */
namespace veldania.med.mdo
{
	/// <summary>
	/// Abstract Anatomic Pathology data.
	/// </summary>
	public class APdata
	{
		/// <summary>
		/// Every setter stores whatever it receives, so null can still be assigned despite these
		/// empty-string defaults.
		/// </summary>
		private string _miscellaneous = "";
		private bool _notVerified = false;
		private string _pathologist = "";
		private string _releaser = "";
		private string _reportModified = "";
		private string _sRreportModified = "";

#region properties

		public virtual string Miscellaneous
		{
			get {
				return this._miscellaneous;
			}
			set {
				this._miscellaneous = value;
			}
		}
		
		
		public virtual bool NotVerified
		{
			get {
				return this._notVerified;
			}
			set {
				this._notVerified = value;
			}
		}
		

		public virtual string Pathologist
		{
			get {
				return this._pathologist;
			}
			set {
				this._pathologist = value;
			}
		}
		
		
		public virtual string Releaser
		{
			get {
				return this._releaser;
			}
			set {
				this._releaser = value;
			}
		}

		
		public virtual string ReportModified
		{
			get {
				return this._reportModified;
			}
			set {
				this._reportModified = value;
			}
		}


		public virtual string SRreportModified
		{
			get {
				return this._sRreportModified;
			}
			set {
				this._sRreportModified = value;
			}
		}
#endregion
	}
}
