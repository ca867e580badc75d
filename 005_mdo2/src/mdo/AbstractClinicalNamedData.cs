
/*
 * Adds a mutable name to clinical data so that rows satisfy the named-identifiable contract.
 */
using veldania.med.garrolor.exceptions;

namespace veldania.med.mdo
{
	public class AbstractClinicalNamedData :   AbstractClinicalData,   INamedIdentifiable
	{
		protected string _name;

#region properties

		public virtual string Name
		{
			get {
				return _name;
			}
			set {
				this._name = value;
			}
		}
		
#endregion
	}
}
