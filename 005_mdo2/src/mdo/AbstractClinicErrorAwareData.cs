using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Abstract extension on ClincialData for error awareness in our feature components.
	/// </summary>
	public abstract class AbstractClinicErrorAwareData : AbstractClinicalData, IDetailErrorAware,   ITextField
	{
		/// <summary>
		/// Starts false. Nothing in this class ever sets it, so a subclass or caller has to raise
		/// it when loading detail fails.
		/// </summary>
		protected bool detailErrored;
		

#region properties

		public virtual bool IsDetailErroredOut
		{
			get {
				return this.detailErrored;
			}
			set {
				this.detailErrored = value;
			}
		}


		/// <summary>
		/// Each subclass chooses where Text is stored.
		/// </summary>
		public abstract string Text
		{
			get;
			set;
		}
#endregion
	}
}
