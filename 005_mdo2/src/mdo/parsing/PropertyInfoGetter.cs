/*
 * Reads a property's value from a target through IMemberGetter, using a stored PropertyInfo.
 */
using System;
using System.Reflection;

namespace veldania.med.mdo.parsing
{


    /// <summary>
    /// Description of PropertyInfoGetter.
    /// </summary>
    public class PropertyInfoGetter : IMemberGetter, IDisposable
    {
        protected PropertyInfo _info;

        private PropertyInfoGetter(){
        }

        public PropertyInfoGetter(PropertyInfo info):this()
        {
            _info = info;
        }

		#region IMethodConvertible member

        public object getData(object target)
        {
            // Null index arguments mean a plain, non-indexed property. After Dispose clears _info,
            // this call throws NullReferenceException.
            return _info.GetValue(target, null);
        }
		#endregion

        #region Dispose pattern
        public void Dispose()
        {
            _info = null;
        }
        #endregion
    }
}
