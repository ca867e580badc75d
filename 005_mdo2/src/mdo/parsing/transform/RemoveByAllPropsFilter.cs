using System;
using System.Collections;
using veldania.med.garrolor.util;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This is the base class for all IFilter and ITransform
/// classes that perform that function.
///   
/// RemoveByAllPropsFilter is a base class for all Chart Biz Objects
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	
	
	/// <summary> There is a need to remove and transform objects based upon attributes of
	/// those objects.  This is the base class for all IFilter and ITransform
	/// classes that perform that function.
	/// </summary>
	public class RemoveByAllPropsFilter:AbstractAllPropMatch, IFilterTransform
	{
        #region IFilterTransform Members

        /// <summary> Removes objects that have attributes that 
		/// equal the
		/// values in the instance variable.
		/// </summary>
		/// <seealso cref="BeanWrapper">
		/// </seealso>
		public virtual void  apply(System.Collections.IList objects)
		{
			// Empty criteria remove nothing here, even though isMatch would accept every item.
			if (objects != null && objects.Count >= 1 && propsToMatch != null && propsToMatch.Count >= 1)
			{
				veldania.med.garrolor.util.BeanWrapper wrapper = new veldania.med.garrolor.util.BeanWrapper("");
				
				int x = 0;
				while (x < objects.Count)
				{
					System.Object item = objects[x];
					
					// test for null to allow for holes in array
					if (item != null)
					{
						wrapper.WrappedInstance = item;
						
						if (isMatch(wrapper))
						{
							// The index is not advanced because the next item shifts into slot x.
							// Advancing would skip it. The list must allow RemoveAt. Null items
							// are kept.
							objects.RemoveAt(x);
						}
						else
						{
							x++;
						}
					}
					else
					{
						x++;
					}
				}
				// initialize with "" to allow garbage collection to work.
				wrapper.WrappedInstance = "";
			}
		}

        #endregion
	}
}
