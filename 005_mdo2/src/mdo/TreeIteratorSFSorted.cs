using System;
using System.Collections;
using veldania.med.garrolor.exceptions;
using log4net;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo
{
    public class TreeIteratorSFSorted : AbstractTreeIterator
    {
        protected TreeIteratorSFSorted()
        {
        }
        
        protected int _pos;
        //  starting position is weird state in something that is supposed to be a singly linked list
        //  since we convey that hasNext can be queried at any time - so we denote this as a -1
        protected IList _sortedChildren;
        protected TreeIteratorSFSorted _currentIterator;
        protected ITree _tree;
        protected TreeComparatorWrapper _comp;

        protected TreeIteratorSFSorted(ITree tree, TreeComparatorWrapper wrapper)
        {
            _pos = - 1;
            _comp = wrapper;
            _tree = tree;
        }
        
        public TreeIteratorSFSorted(ITree tree, IComparer childComparator)
            : this(tree, new TreeComparatorWrapper(childComparator))
        {
        }
        
        public virtual void  assertSortSetup()
        {
            if (_sortedChildren == null && _tree.Children != null && _tree.Children.Count > 0)
            {
                ArrayList base_sortedChildren = new ArrayList(_tree.Children);
                _sortedChildren = base_sortedChildren; 
                base_sortedChildren.Sort((IComparer)_comp);
            }
        }

        public override void Dispose()
        {
            if (_sortedChildren != null)
            {
                _sortedChildren.Clear();
            }
            _tree = null;
            _sortedChildren = null;
        }
        
        /// <returns> <code>true</code> if there are children, and we are "inside" that region</returns>
        protected virtual bool getHasNextFromChildren()
        {
            // NOTE: *do not* check the size of sorted list, while we might start out with "no children" and
            // do have a list containing zero objects - that is not true once we call getAsList -
            // we force shrinkage of the array
            if (_tree.Children == null || _tree.Children.Count < 1)
            {
                // fast exit if we will never have data to reveal because there are no children
                return false;
            }
            
            if (_pos >= _tree.Children.Count)
            {
                // also a fast exit condition if we are positioned at the very end.
                return false;
            }
            // preload
            if (_currentIterator == null)
            {
                assertSortSetup();
                _currentIterator = new TreeIteratorSFSorted((ITree) (_sortedChildren[_pos]), _comp);
            }
            
            if (_currentIterator.hasNext())
            {
                return true;
            }
            // try again with next child
            _currentIterator.Dispose();
            _pos++;
            if (_pos >= _sortedChildren.Count)
            {
                return false;
            }
            _currentIterator = new TreeIteratorSFSorted((ITree) (_sortedChildren[_pos]), _comp);
            return _currentIterator.hasNext();
        }
        
        
        protected virtual System.Exception getNextException()
        {
            return new veldania.med.garrolor.exceptions.IllegalStateException("no 'next' record to retrieve");
        }
        
        /// <summary>This isn't really safe to call unless we have determined that we have data,
        /// but we protect against it here if need be.
        /// </summary>
        /// <returns></returns>
        protected virtual Object getNextFromChildren()
        {
            assertSortSetup();
            if (_sortedChildren == null || _pos >= _sortedChildren.Count)
            {
                throw getNextException();
            }
            // preload
            if (_currentIterator == null)
            {
                _currentIterator = new TreeIteratorSFSorted((ITree) (_sortedChildren[_pos]), _comp);
            }
            
            Object nxt = _currentIterator.next();
            if (nxt != null)
            {
                return nxt;
            }
            
            // we appear to have run out of children since 'null' is never allowed as
            // a return value from our iterators, so we now use this as sentinel to
            // know that we are out of children and can consider ourselves to be
            // at our own thing
            if (_currentIterator != null)
            {
                _currentIterator.Dispose();
            }
            _currentIterator = new TreeIteratorSFSorted((ITree) (_sortedChildren[_pos]), _comp);
            return _currentIterator.next();
        }
        
        protected virtual bool isAtNode()
        {
            return (_pos == - 1);
        }
        
        protected virtual bool isAtValidChild()
        {
            return (_pos > - 1) && (_tree != null) && (_tree.Children != null) && (_pos < _tree.Children.Count);
        }
        
        // - so since we don't support 'remove' it makes the "hasNext" easier as we
        // - compute at instantiation what will be needed to compute that value.
        
        /// <summary>Cannot and will not implement 'remove' in this model...</summary>
        public virtual bool hasNext()
        {
            return ((isAtNode()) || (getHasNextFromChildren()));
        }
        
        public virtual Object next()
        {
            // specific contract case for starting the enum-peel process - we (as the enumerator) are sitting
            // at the node sent into us (our constructor) and we should first peel our parent's node.
            Object result = null;
            if (isAtNode())
            {
                result = _tree.Object;
                _pos++;
                return result;
            }
            
            if (!getHasNextFromChildren())
            {
                throw getNextException();
            }
            
            return getNextFromChildren();
        }

        #region IEnumerator Members

        protected object _current = null;

        public override bool MoveNext()
        {
            if (hasNext())
            {
                _current = next();
                return true;
            }

            _current = null;
            return false;
        }

        /// <returns>
        /// The element in the <see cref="T:System.Collections.IList"></see> at the current position of the enumerator.
        /// </returns>
        public override object Current
        {
            get { return _current; }
        }

        #endregion
    }
}
