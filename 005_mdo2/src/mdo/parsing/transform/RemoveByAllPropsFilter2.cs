using System;
using System.Collections;
using veldania.med.garrolor.text;

/// <summary>	
/// Object-based filter of items against a set of property name / value pairs.
/// Removes items that match the criteria specified in the properties.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	public class RemoveByAllPropsFilter2:AbstractAllPropMatch2, IFilterTransform
	{
        virtual public System.String TargetTypeName
        {
            get
            {
                if (TargetType == null) return null;
                return TargetType.Name;
            }

            set
            {
                // An unresolvable name throws, because throwOnError is true. The getter returns
                // only the short Name, e.g. setting "System.String" reads back "String".
                TargetType = System.Type.GetType(value, true);
            }

        }

		virtual public System.Collections.IDictionary PropsToMatch
		{
			set
			{
				setPropsToMatch(value);
			}
			
		}

        #region IFilterTransform Members

        public virtual void apply(IList data)
        {
            if (data != null && data.Count >= 1)
            {
                int i = 0;
                while (i < data.Count)
                {
                    object item = data[i];

                    // test for null to allow for holes in array
                    if (item != null)
                    {
                        if (isMatch(item))
                        {
                            // The index stays put because the following item shifts into slot i.
                            // Null items are skipped and kept.
                            data.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        #endregion
    }
}
