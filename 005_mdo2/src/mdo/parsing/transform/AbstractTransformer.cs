using System;
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.parsing.format;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This is the base class for all IFilter and ITransform
/// classes that perform that function.
///   
/// AbstractTransformer is a base class for all Chart Biz Objects
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	
	/// <summary>
	/// Subclasses decide, via getNewValue, how each PropertiesToChange value and the current
	/// property value produce the new value.
	/// </summary>
	public abstract class AbstractTransformer:AbstractAllPropMatch, IFilterTransform
	{
		/// <returns> returns the propertiesToChange.</returns>
		/// <param name="">The propertiesToChange to set.
		/// </param>
		virtual public System.Collections.IDictionary PropertiesToChange
		{
			get
			{
				return this.propertiesToChange;
			}
			
			set
			{
				this.propertiesToChange = value;
			}
			
		}
		protected System.Collections.IDictionary propertiesToChange;
		protected abstract System.Object getNewValue(System.Object changeObject, System.Object currentValue);
		
		/// <summary> Checks a list to see if it has objects its attributes that match the
		/// instance variable.
		/// </summary>
		/// <seealso cref="BeanWrapper">
		/// </seealso>
		public virtual void apply(System.Collections.IList objects)
		{
			if (objects != null && objects.Count > 0)
			{
				// One wrapper is reused for every item instead of being allocated per item.
				veldania.med.garrolor.util.BeanWrapper wrapper = new veldania.med.garrolor.util.BeanWrapper("");
				
				for (int x = 0; x < objects.Count; x++)
				{
					System.Object item = objects[x];
					
					// allow for holes in array
					if (item != null)
					{
						wrapper.WrappedInstance = item;
						
						// Every non-null matching item is changed. With no match criteria, isMatch
						// accepts all of them.
						if (isMatch(wrapper))
						{
							change(wrapper);
						}
					}
				}
				// initialize with "" to allow garbage collection to work.
				wrapper.WrappedInstance = "";
			}
		}

		protected virtual void  change(veldania.med.garrolor.util.IBeanWrapper wrapper)
		{
			if (propertiesToChange != null && wrapper != null)
			{
				System.Collections.IEnumerator keys = propertiesToChange.Keys.GetEnumerator();
				while (keys.MoveNext())
				{
					// The current value is read before setProperty so the change object can derive
					// the new value from it.
					System.Object curValue = wrapper.getProperty(keys.Current.ToString());
					wrapper.setProperty(keys.Current.ToString(), getNewValue(propertiesToChange[keys.Current], curValue));
				}
			}
		}
	}
}
