using System;
using System.Collections;
using System.Reflection;
using System.Text;
using veldania.med.garrolor.exceptions;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This class removes duplicates that have two protocol
/// values, one to match, and the other to keep.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	/// <summary>
	/// Removes rows with the to-match protocol when a row with the keeping protocol has the same
	/// key, and annotates the kept rows.
	/// </summary>
	public class DuplicateFilter:AbstractRemovingFilter, IFilterTransform
	{
		
		/// <summary> the Protocol we are matching</summary>
		/// <param name="">protocol
		/// </param>
		virtual public System.String ToMatchProtocol
		{
			set
			{
				// Stored upper-case so that comparing it with each row's upper-cased protocol
				// ignores case.
				_toMatchProtocol = value.ToUpper();
			}
			
		}
		/// <summary> the protocol we are choosing over
		/// 
		/// </summary>
		/// <param name="">protocol to keep
		/// </param>
		virtual public System.String KeepingProtocol
		{
			set
			{
				_keepingProtocol = value.ToUpper();
			}
			
		}
		protected System.String _toMatchProtocol;
		protected System.String _keepingProtocol;
		
		protected virtual void  annotateItem(veldania.med.mdo.IMdoRow row)
		{
			if (row.Annotation != null && row.Annotation.Length > 0)
			{
				// Appends the to-match protocol after a space: annotation "A" with protocol "P"
				// becomes "A P".
				row.Annotation = row.Annotation + " " + _toMatchProtocol;
			}
			else
			{
				row.Annotation = _toMatchProtocol;
			}
		}
		
		protected virtual void  annotateItems(System.Object bagItem)
		{
			if (bagItem == null)
			{
				throw new IllegalStateException("internal " + _keepingProtocol + " bag item is null");
			}
			// A bag entry is either a single row or an IList of rows that share a key. Both shapes
			// are handled.
			if (bagItem is System.Collections.IList)
			{
				System.Collections.IList theList = (System.Collections.IList) bagItem;
				for (int i = 0; i < theList.Count; i++)
				{
					annotateItem((veldania.med.mdo.IMdoRow) theList[i]);
				}
			}
			else
			{
				annotateItem((veldania.med.mdo.IMdoRow) bagItem);
			}
		}
		
		/// <summary> takes out those objects that have the same keys and are from the
		/// same facility, but have the matching protocol while an item with the
		/// keeping protocol exists.
		/// </summary>
		public virtual void  apply(System.Collections.IList data)
		{
			// Both protocols must be set, even for lists too short to filter.
			assertSetup();
			
			/* parse each item for the keys */
			
			if (data != null && data.Count >= 2)
			{
				// Lists with fewer than two rows are left as they are.
				HashBag toMatchBag = new HashBag();
				HashBag keepingBag = new HashBag();
				
				System.Collections.IList stranglers = new System.Collections.ArrayList();
				
				// Property readers come from the first row, so every row must be of a type they
				// apply to.
				System.Reflection.PropertyInfo[] propMethods = getPropertyMethods(data[0]);
				
				for (int i = 0; i < data.Count; i++)
				{
					veldania.med.mdo.IMdoRow mdoRow = (veldania.med.mdo.IMdoRow) data[i];
					System.String facility = mdoRow.Facility;
					
					System.Text.StringBuilder mKeyBuf = new System.Text.StringBuilder();
					for (int j = 0; j < _propsToMatch.Length; j++)
					{
						mKeyBuf.Append(getValueOrBlank(data[i], propMethods[j], _lengths[j]));
					}
					
					System.String protocol = mdoRow.Protocol;
					if (protocol == null)
					{
						// A missing protocol is treated as empty. It then reaches a bag only if
						// one of the protocols was set to "".
						protocol = "";
					}
					protocol = protocol.ToUpper();
					
					// When both protocols are equal, this branch wins and no row reaches the
					// keeping bag.
					if (_toMatchProtocol.Equals(protocol))
					{
						// With site matching, the facility joins the key, so duplicates are only
						// found within one facility.
						if (_siteMatching)
							mKeyBuf.Append(facility);

						toMatchBag.Add(mKeyBuf.ToString(), mdoRow);
					}
					else if (_keepingProtocol.Equals(protocol))
					{
						if (_siteMatching)
							mKeyBuf.Append(facility);

						keepingBag.Add(mKeyBuf.ToString(), mdoRow);
					}
					else
					{
						// Rows with any other protocol pass through unchanged.
						stranglers.Add(mdoRow);
					}
				}
				
				/* remove the duplicates and annotate the ones that match */
				
				System.Collections.IEnumerator keep = keepingBag.Keys.GetEnumerator();
				while (keep.MoveNext())
				{
					System.Object keepItemKey = keep.Current;
					if (toMatchBag.Contains(keepItemKey))
					{
						// Drops every to-match row under the key, not just one.
						toMatchBag.Remove(keepItemKey);
						annotateItems(keepingBag[keepItemKey]);
					}
				}
				
				/* make a new List of all the objects */
				data.Clear();
				// The list is rebuilt as other rows, then remaining to-match rows, then keeping
				// rows. The original order is not kept.
				CollectionUtils.addAll(data, stranglers);
				CollectionUtils.addAll(data, toMatchBag.Values);
				CollectionUtils.addAll(data, keepingBag.Values);
				
				toMatchBag.Clear();
				keepingBag.Clear();
			}
		}
		
		protected virtual void  assertSetup()
		{
			if (_keepingProtocol == null)
			{
				throw new IllegalStateException("the filter 'keeping protocol' MUST be set");
			}
			if (_toMatchProtocol == null)
			{
				throw new IllegalStateException("the filter 'matching protocol' MUST be set");
			}
		}
	}
}
