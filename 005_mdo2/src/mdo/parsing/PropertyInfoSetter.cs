/*
 * Writes a value into a target's property through IMemeberSetter, using a stored PropertyInfo.
 */
using System.Reflection;

namespace veldania.med.mdo.parsing
{
	/// <summary>
	/// Description of PropertyInfoSetter.
	/// </summary>
	public class PropertyInfoSetter :
        IMemeberSetter
	{
		protected PropertyInfo _info;

		private PropertyInfoSetter(){
		}

        #region constructors
        public PropertyInfoSetter(PropertyInfo info):this()
		{
			_info = info;
		}
		
		#endregion

		#region IMethodConvertible member
        public void setData(object target, object data)
        {
            // Null index arguments target a non-indexed property.
            _info.SetValue(target, data, null);
        }
		#endregion
	}


}
