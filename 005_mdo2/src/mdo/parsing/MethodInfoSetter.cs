/*
 * Wraps a MethodInfo so that a one-argument method can be called as a setter through
 * IMemeberSetter.setData.
 */
using System.Reflection;

namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Description of MethodInfoSetter.
    /// </summary>
    public class MethodInfoSetter :
            IMemeberSetter
    {
        protected MethodInfo _info;

        private MethodInfoSetter()
        {
        }

        #region constructors
        public MethodInfoSetter(MethodInfo info)
            : this()
        {
            _info = info;
        }

        #endregion

        #region IMethodConvertible member
        public void setData(object target, object data)
        {
            // Passes data as the only argument; a method with any other parameter count makes
            // Invoke throw.
            _info.Invoke(target, new object[] { data });
        }
        #endregion
    }
}
