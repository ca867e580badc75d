using System.Collections;
using log4net;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo
{
    public class TreeIteratorFactory
    {
        /// <summary>Factory method to get a node first iterator with any comparator you think makes
        /// sense</summary>
        public static ITreeIterator getNodeFirstIterator(ITree tree, IComparer childComparator)
        {
            return new TreeIteratorSFSorted(tree, childComparator);
        }
    }
}
