namespace veldania.med.mdo.text
{
	/// <summary> Abstract implementation of number fields (double/integer) which adds access to override
	/// system epsilon for double evaluations.
	/// 
	/// </summary>
	/// <version>  2.0
	/// </version>
	public class AbstractNumberText:AbstractTextField
	{
		/// <summary> Provide the <i>effective zero</i> differential to assume when examining
		/// double values according to their relative closeness to <code>0.0</code>.
		/// In short, all values closer to <code>0.0</code> than this differential are treated
		/// as zero.
		/// 
		/// This becomes very important when subtracting doubles from one another that were
		/// derived from other doubles while gleaning from vista.  Example: average Hgb maintained
		/// as an instance variable of a CHART object and subtracted from to acquire delta.
		/// 
		/// </summary>
		virtual public double EffectiveZero
		{
			get
			{
				return effectiveZero;
			}
			
			set
			{
				// Any value is accepted. Zero or a negative value means DoubleText never snaps a
				// value to 0.0, because its test is Abs(value) < effectiveZero.
				effectiveZero = value;
			}
			
		}
		/// <summary> Differential below which a double is treated as zero
		/// 
		/// default = 1E-8
		/// </summary>
		protected double effectiveZero = 1E-8;
	}
}
