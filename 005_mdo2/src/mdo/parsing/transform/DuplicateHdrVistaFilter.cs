using System;
using System.Collections;
using System.Reflection;
using System.Text;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This class removes CDS duplicates of VistA items and
/// annotates the VistA items that had one.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	/// <summary>
	/// Keeps the non-CDS row and drops CDS rows that have the same key, then marks the kept rows
	/// with CdsName.
	/// </summary>
	public class DuplicateHdrVistaFilter:AbstractRemovingFilter, IFilterTransform
	{
		virtual public System.String CdsName
		{
			get
			{
				return _cdsName;
			}
			
			set
			{
				_cdsName = value;
			}
			
		}
		/// <summary>
		/// Compared with the upper-cased row protocol, so CdsName must be upper case to match
		/// anything.
		/// </summary>
		protected System.String _cdsName = "CDS";
		
		public virtual void  annotateItem(veldania.med.mdo.IMdoRow row)
		{
			// Replaces any existing annotation rather than appending to it.
			row.Annotation = _cdsName;
		}
		
		protected virtual void  annotateItems(System.Object bagItem)
		{
			if (bagItem == null)
			{
				throw new veldania.med.garrolor.exceptions.IllegalStateException("internal VISTA bag item is null");
			}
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
		
		/// <summary> takes out those objects that have the same name and are from the
		/// same facility, but have a different protocol of VistA and CDS
		/// 
		/// keeps the VistA item and removes the CDS one.
		/// </summary>
		public virtual void  apply(System.Collections.IList data)
		{
			/* parse each item for the keys */
			
			if (data != null && data.Count >= 2)
			{
				HashBag cdsBag = new HashBag();
				HashBag vistaBag = new HashBag();
				
				// Property readers come from the first row, so all rows must be of a type they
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
					if (protocol != null)
						protocol = protocol.ToUpper();
					
					// A row counts as CDS only when it has a facility and the CDS protocol. Every
					// other row, including rows with a null protocol, goes to the other bag.
					if (facility != null && _cdsName.Equals(protocol))
					{
						if (_siteMatching)
							mKeyBuf.Append(facility);

						cdsBag.Add(mKeyBuf.ToString(), mdoRow);
					}
					else
					{
						// A null facility appends nothing, so such rows are keyed on their
						// properties alone.
						if (_siteMatching)
							mKeyBuf.Append(facility);

						vistaBag.Add(mKeyBuf.ToString(), mdoRow);
					}
				}
				
				/* remove the duplicates and annotate the ones that match */
				
				System.Collections.IEnumerator keep = vistaBag.Keys.GetEnumerator();
				while (keep.MoveNext())
				{
					System.Object keepItemKey = keep.Current;
					if (cdsBag.Contains(keepItemKey))
					{
						// Removes all CDS rows under the key.
						cdsBag.Remove(keepItemKey);
						annotateItems(vistaBag[keepItemKey]);
					}
				}
				
				/* make a new List of all the objects */
				data.Clear();
				// The list is rebuilt as remaining CDS rows, then the others. The original order
				// is lost.
				CollectionUtils.addAll(data, cdsBag.Values);
				CollectionUtils.addAll(data, vistaBag.Values);
				
				cdsBag.Clear();
				vistaBag.Clear();
			}
		}
	}
}
