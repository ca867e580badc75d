using System;
using System.Collections;
using veldania.med.garrolor.util;
using log4net;

namespace veldania.med.mdo
{
    /// <summary> In-memory trees representing a pair of item and children items.
    /// 
    /// <p>Note that this implementation was originally built for testing of
    /// recursive solutions, but ultimately, was found to be a concise and
    /// valucable approach to representing hierarchical patient data under
    /// the I2B Patient/Section/Nodes model.
    /// 
    /// </summary>
    public class Tree : ITree
    {
        /// <summary>
        /// Default constructor restricted to subclass use as we want to enforce
        /// that which items are placed in tree.
        /// At the very least <code>Object _item</code> defines a non-<code>null</code>
        /// item.
        /// 
        /// Migrated from C0B ORMTest.java
        /// 
        /// Date: Jan 22, 2003
        /// Time: 6:08:46 PM
        /// 
        /// </summary>
        protected Tree()
        {
        }
        
        /// <summary>
        /// Construct a hierarchical item with valid item but not
        /// children.
        /// </summary>
        public Tree(Object item)
        {
            this._item = item;
        }
        
        /// <summary>
        /// Construct a hierarchical item with items and children.
        /// 
        /// Added this to the I2B model.
        /// </summary>
        public Tree(Object item, IList children):this(item)
        {
            if (children != null && children.Count >= 1)
            {
                _children = new ArrayList(children);
            }
        }
        
        /// <summary>
        /// getter
        /// </summary>
        public virtual IList Children
        {
            get
            {
                return _children;
            }
        }
        
        /// <summary>
        /// getter
        /// </summary>
        public virtual Object Object
        {
            get
            {
                return _item;
            }
        }
        protected IList _children;
        protected Object _item;
    }
}
