using System;
using System.Collections;

namespace veldania.med.mdo
{
    /// <summary> TreeComparatorWrapper is a wrapper to a standard comparator such that it will unwrap
    /// an incoming tree's item and run the inner comparator upon those items rather than
    /// handling the trees directly.
    /// </summary>
    public class TreeComparatorWrapper : IComparer
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        protected TreeComparatorWrapper()
        {
        }
        
        /// <summary>
        /// Migrated from C0B TreeComparatorWrapper.java
        /// 
        /// Date: Jan 22, 2003
        /// Time: 11:22:09 PM
        /// 
        /// </summary>
        public TreeComparatorWrapper(IComparer innerComp)
        {
            this._innerComp = innerComp;
        }
        
        /// <summary>Compare objects based upon inner comparator presentation</summary>
        public virtual int Compare(Object o1, Object o2)
        {
            return _innerComp.Compare(((ITree) (o1)).Object, ((ITree) (o2)).Object);
        }

        #region Implementation

        protected IComparer _innerComp;

        #endregion
    }
}
