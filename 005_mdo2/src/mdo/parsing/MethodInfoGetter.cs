/*
 * Wraps a MethodInfo so that a parameterless method can be read as a value through
 * IMemberGetter.getData.
 */
using System;
using System.Reflection;

namespace veldania.med.mdo.parsing
{


    /// <summary>
    /// Description of MethodInfoGetter.
    /// </summary>
    public class MethodInfoGetter : IMemberGetter, IDisposable
    {

        protected MethodInfo _info;

        private MethodInfoGetter()
        {
        }

        public MethodInfoGetter(MethodInfo info)
            : this()
        {
            _info = info;
        }

        #region IMethodConvertible member

        public object getData(object target)
        {
            // Invokes with no arguments. After Dispose sets the field to null, this call throws
            // NullReferenceException.
            return _info.Invoke(target, null);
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
