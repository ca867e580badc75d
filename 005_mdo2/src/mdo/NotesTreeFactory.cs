namespace veldania.med.mdo
{
	using System.Collections;
	using LinkedList = Spring.Collections.LinkedList;

	using BeanUtil = veldania.med.garrolor.util.BeanUtil;
	
	/// <summary> Goes from a list of notes to a Tree of notes</summary>
	public class NotesTreeFactory : ITreeFactory, IComparer
	{
		#region Properties
		protected IReport[] notes;

		public virtual IReport[] Reports { set { notes = value; } }
		#endregion

		public NotesTreeFactory()
		{
		}

		public NotesTreeFactory(IReport[] reports)
		{
			Reports = reports;
		}

		/// <summary> Well, don't send in anything other than IReports</summary>
		/// <param name="o1">
		/// </param>
		/// <param name="o2">
		/// </param>
		/// <returns> int
		/// </returns>
		public virtual int Compare(System.Object o1, System.Object o2)
		{
			// A null sorts after any report, and two nulls compare equal. Otherwise the order is
			// by tree path alone.
			if (o1 == null || o2 == null)
			{
				return (o1 == null && o2 == null) ? 0 : (o1 == null) ? 1 : - 1;
			}
			//Okay, both are legit IReports, return the comparison of their treepaths
			return BeanUtil.compareNullSafe(((IReport) o1).TreePath, ((IReport) o2).TreePath);
		}
		
		
		/// <summary> Get the children from an ordered note list</summary>
		/// <param name="noteList">
		/// </param>
		/// <param name="level">
		/// </param>
		/// <returns> IList
		/// </returns>
		protected virtual IList getChildren(IList noteList, int level)
		{
			if (noteList == null || noteList.Count < 1)
			{
				return null;
			}
			// Consumes notes from the front of the sorted list, so the list must be sorted by tree
			// path and is emptied as nodes are built. It stops at the first note whose depth
			// differs from level and leaves that note for the caller.
			IList childList = new LinkedList();
			while (noteList.Count > 0)
			{
				IReport thisNote = (IReport) noteList[0];
				if (getDepth(thisNote) != level)
				{
					return childList;
				}
				
				noteList.RemoveAt(0);
				
				//This is an honest to god tree node. Create it and evaluate whether it has children
				IList children = null;
				// Only a following note deeper than this one becomes its child, through recursion
				// one level down.
				if (noteList.Count > 0 && getDepth((IReport) noteList[0]) > level)
				{
					children = getChildren(noteList, level + 1);
				}
				childList.Add(new Tree(thisNote, children));
			}
			return childList;
		}
		
		/*
		Based on the organization of notes, we know that the treePath value is an actual ascii-art tree.  Given that it is /firstpart/secondpart/thirdpart/ organized, we can calculate how many /'s
		are in there to figure out how many layers deep this report is.
		ex. treePath 5:  /1/3/4/5/ - Get rid of first and last chars, then count how many / are left over, will have 3
		Then given the fact that we are going to go down to the level it is at, we can just sort all the reports at the
		depends levels and know they will fit at a particular node at a particular depth
		*/

		/// <summary> Calculate the depth of the reports</summary>
		/// <param name="report">
		/// </param>
		/// <returns> int
		/// </returns>
		protected static int getDepth(IReport report)
		{
			// Depth is the slash count minus one: "/1/3/" has three slashes, giving 2. A null
			// report, a null path or a path without any slash gives 0.
			if (report == null || report.TreePath == null)
			{
				return 0;
			}
			
			//NodesparserService just makes sure these things are in order - so the treepath will have to be a complete path!
			char[] path = report.TreePath.ToCharArray();
			
			// Depth starts at 0, but we always start w/ a /. :)
			int depth = - 1;
			for (int i = 0; i < path.Length; i++)
			{
				if (path[i] == '/')
				{
					depth++;
				}
			}
			
			if (depth == - 1)
			{
				depth++;
			// The next node we parse won't be this big.. floor at 0    :)
			}
			return depth;
		}

		/// <summary> Get the organization tree (mostly from the child list)</summary>
		public virtual ITree getTree()
		{
			if (notes == null)
			{
				return null;
			}
			if (notes.Length == 0)
			{
				return new Tree("root");
			}
			// A single note becomes the root's only child whatever its depth. An empty array gives
			// a bare root, and a null array gives null.
			if (notes.Length == 1)
			{
				LinkedList children = new LinkedList();
				children.Add(new Tree(notes[0]));
				return new Tree("root", children);
			}
			
			// Copy into a new list so the sort and the removals in getChildren leave the notes
			// array untouched. ArrayList.Sort is not stable, so notes with equal paths may change
			// order.
			ArrayList noteList = new ArrayList(notes.Length);
			for (int i = 0; i < notes.Length; i++)
			{
				noteList.Add(notes[i]);
			}
			
			//sort our Report array - this is basically done already in a 'good' SSP implementation
			// though, notesparser makes sure its in the right order if it is being used
			noteList.Sort(this);
			return new Tree("root", getChildren(noteList, 0));
		}

		/// <summary> This is all currently unimplemented</summary>
		/// <param name="noteList">
		/// </param>
		/// <returns> ITree
		/// </returns>
		protected virtual ITree getTree(IList noteList)
		{
			return null;
		}
	}
}
