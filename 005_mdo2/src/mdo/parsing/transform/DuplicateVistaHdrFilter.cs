using System;
using System.Collections;
using System.Reflection;
using System.Text;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util.collections;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This class removes VistA duplicates of CDS items.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	/// <summary>
	/// Unlike DuplicateHdrVistaFilter, this keeps the CDS rows and drops the other rows that share
	/// a key, without annotating anything.
	/// </summary>
	public class DuplicateVistaHdrFilter:AbstractRemovingFilter, IFilterTransform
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
		/// Must be upper case to match, since only the row protocol is upper-cased.
		/// </summary>
		protected System.String _cdsName = "CDS";
		
		/// <summary> takes out those objects that have the same name and are from the
		/// same facility, but have a different protocol of VistA and CDS
		/// 
		/// keeps the CDS item and removes the VistA one.
		/// </summary>
		public virtual void  apply(System.Collections.IList objects)
		{
			/* parse each item for the keys */
			
			if (objects != null && objects.Count >= 1)
			{
				// Even a single-row list is rebuilt, though nothing can be removed from it.
				HashBag cdsBag = new HashBag();
				HashBag vistaBag = new HashBag();
				
				System.Reflection.PropertyInfo[] propMethods = getPropertyMethods(objects[0]);
				
				for (int i = 0; i < objects.Count; i++)
				{
					veldania.med.mdo.IMdoRow mdoRow = (veldania.med.mdo.IMdoRow) objects[i];
					System.String facility = mdoRow.Facility;
					
					System.Text.StringBuilder mKeyBuf = new System.Text.StringBuilder();
					for (int j = 0; j < _propsToMatch.Length; j++)
					{
						mKeyBuf.Append(getValueOrBlank(objects[i], propMethods[j], _lengths[j]));
					}
					
					System.String protocol = mdoRow.Protocol;
					if (protocol != null)
						protocol = protocol.ToUpper();
					
					// A row without a facility is never CDS, whatever its protocol.
					if (facility != null && _cdsName.Equals(protocol))
					{
						if (_siteMatching)
							mKeyBuf.Append(facility);
						cdsBag.Add(mKeyBuf.ToString(), mdoRow);
					}
					else
					{
						if (_siteMatching)
							mKeyBuf.Append(facility);

						vistaBag.Add(mKeyBuf.ToString(), mdoRow);
					}
				}
				
				/* remove the duplicates */
				
				System.Collections.IEnumerator keep = cdsBag.Keys.GetEnumerator();
				while (keep.MoveNext())
				{
					// Drops every non-CDS row under each CDS key.
					vistaBag.Remove(keep.Current);
				}
				
				/* make a new List of all the objects */
				objects.Clear();
				// CDS rows come first in the rebuilt list.
				CollectionUtils.addAll(objects, cdsBag.Values);
				CollectionUtils.addAll(objects, vistaBag.Values);
				
				cdsBag.Clear();
				vistaBag.Clear();
			}
		}
	}
}
