/*
 * Holds a person's demographic values (names, national ID, gender, date of birth, ethnicity) on
 * top of the inherited per-site ID map. Gender writes pass through conformGender, which reduces
 * any value beginning with M or F to that single letter. Equals compares the national ID, gender,
 * ethnicity, date of birth, primary name and the IDs of sites both people share. GetHashCode sums
 * the hashes of the first five of these only, and the alias takes part in neither. ToString builds
 * a comma-joined summary that skips unset fields.
 */
using System;
using System.Collections;
using System.Text;
using Spring.Collections;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo.person
{
	[Serializable]
	public class Person : AbstractMultiSiteIdentifiable, IPerson
	{
		/// <seealso cref="IPerson.PrimaryName">
		/// 
		/// </seealso>
		public IPersonName PrimaryName
		{
			get
			{
				return primaryName;
			}
			
			set
			{
				primaryName = value;
			}
			
		}
		/// <seealso cref="IPerson.Alias">
		/// 
		/// </seealso>
		public IPersonName Alias
		{
			get
			{
				return alias;
			}
			
			set
			{
				alias = value;
			}
			
		}
		/// <seealso cref="IPerson.NationalId">
		/// 
		/// </seealso>
		public INationalId NationalId
		{
			get
			{
				return natId;
			}
			
			set
			{
				natId = value;
			}
			
		}
		/// <seealso cref="IPerson.Gender">
		/// 
		/// </seealso>
		public System.String Gender
		{
			get
			{
				return gender;
			}
			
			set
			{
				this.gender = value;
				// The raw value is stored first and conformGender then overwrites it, so "female"
				// ends up as "F" while an empty string stays empty.
				conformGender(value);
			}
			
		}
		/// <seealso cref="IPerson.DOB">
		/// 
		/// </seealso>
		public IMdoDate DOB
		{
			get
			{
				return dob;
			}
			
			set
			{
				dob = value;
			}
			
		}
		/// <summary> Implementation of the ethnicity property as defined in the {@link IPerson} Interface.</summary>
		/// <returns> The patient's Ethnicity.
		/// </returns>
		/// <seealso cref="IPerson.Ethnicity">
		/// 
		/// </seealso>
		public System.String Ethnicity
		{
			get
			{
				return ethnicity;
			}
			
			set
			{
				this.ethnicity = value;
			}
			
		}
		protected IPersonName primaryName;
		protected IPersonName alias = null;
		protected INationalId natId;
		/// <summary>
		/// Starts as an empty string rather than null, and ToString treats empty the same as null
		/// by leaving the field out.
		/// </summary>
		private System.String gender = "";
		protected IMdoDate dob;
		private System.String ethnicity = "";
		
		public Person()
		{
		}
		
		/// <seealso cref="Object.equals">
		/// 
		/// </seealso>
		public override bool Equals(System.Object other)
		{
			if (!(other is Person))
			{
				return false;
			}
			
			Person otherPerson = (Person) other;
			return (BeanUtil.equalsNullSafe(natId, otherPerson.NationalId) && BeanUtil.equalsNullSafe(gender, otherPerson.Gender) && BeanUtil.equalsNullSafe(ethnicity, otherPerson.Ethnicity) && BeanUtil.equalsNullSafe(dob, otherPerson.DOB) && BeanUtil.equalsNullSafe(primaryName, otherPerson.PrimaryName) && idMapsEqual(otherPerson.siteIdMap));
		}
		
		/// <summary>
		/// Only sites present in both maps are compared, so {A:1, B:2} and {A:1, C:3} count as
		/// equal while {A:1} and {A:2} do not; a site known to just one side never makes the result
		/// false.
		/// </summary>
		protected virtual bool idMapsEqual(IDictionary otherIdMap)
		{
			IDictionary thisMap = siteIdMap;
			if (thisMap == null && otherIdMap == null)
			{
				return true;
			}
			
			ISet keyMap = null;
			// The keys are copied while holding the map's lock, the same lock
			// AbstractMultiSiteIdentifiable takes when adding or reading IDs.
			lock (siteIdMap)
			{
				keyMap = new HashedSet(thisMap.Keys);
			}
			ISet otherKeyMap = new HashedSet(otherIdMap.Keys);
			ISet l = keyMap.Intersect(otherKeyMap);
			if (l.Count > 0)
			{
				System.Collections.IEnumerator ii = l.GetEnumerator();
				while (ii.MoveNext())
				{
					if (!BeanUtil.equalsNullSafe(thisMap[ii.Current], otherIdMap[ii.Current]))
					{
						return false;
					}
				}
			}
			return true;
		}
		
		/// <seealso cref="Object.hashCode">
		/// 
		/// </seealso>
		public override int GetHashCode()
		{
			// Sums five field hashes; site IDs and the alias are left out, so adding a site ID
			// does not change the hash.
			int hashCode = BeanUtil.hashCodeNullSafe(natId) + BeanUtil.hashCodeNullSafe(gender) + BeanUtil.hashCodeNullSafe(ethnicity) + BeanUtil.hashCodeNullSafe(dob) + BeanUtil.hashCodeNullSafe(primaryName);
			return hashCode;
		}
		
		/// <summary>
		/// Returns 0 for an empty map without taking the lock; otherwise hashes the map while
		/// holding its lock.
		/// </summary>
		protected virtual int getIdMapHash()
		{
			if (siteIdMap.Count == 0)
			{
				return 0;
			}
			lock (siteIdMap)
			{
				return CollectionUtils.getHashCode(siteIdMap);
			}
		}
		
		/// <summary> Returns a comma-separated list of the current property values.</summary>
		public override System.String ToString()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			
			if (primaryName != null)
			{
				str.Append("Person name:");
				str.Append(primaryName.ToString());
			}
			if (alias != null)
			{
				maybeAddComma(str);
				str.Append("Alias:");
				str.Append(alias);
			}
			if (natId != null)
			{
				maybeAddComma(str);
				str.Append("National ID:");
				str.Append(natId);
			}
			if ((gender != null) && ("".Equals(gender) == false))
			{
				maybeAddComma(str);
				str.Append("Gender:");
				str.Append(gender);
			}
			if (dob != null)
			{
				maybeAddComma(str);
				str.Append("DOB:");
				str.Append(dob);
			}
			if ((ethnicity != null) && ("".Equals(ethnicity) == false))
			{
				maybeAddComma(str);
				str.Append("Ethnicity:");
				str.Append(ethnicity);
			}
			if (siteIdMap != null && siteIdMap.Count > 0)
			{
				maybeAddComma(str);
				// Pairs print as site:id separated by commas, for example Site IDs:[s1:10,s2:20],
				// in the map's enumeration order.
				str.Append("Site IDs:[");
				bool first = true;
				System.Collections.IDictionaryEnumerator entries = siteIdMap.GetEnumerator();
				while (entries.MoveNext())
				{
					if (first)
					{
						first = false;
					}
					else
					{
						str.Append(',');
					}
					str.Append(entries.Key);
					str.Append(':');
					str.Append(entries.Value);
				}
				str.Append(']');
			}
			return str.ToString();
		}
		
		/// <summary>
		/// Appends a separator only when something was already written, so the first field shown
		/// has no leading comma: with only gender M set the result is "Gender:M", and with a name
		/// as well it is "Person name:...,Gender:M".
		/// </summary>
		protected virtual void  maybeAddComma(System.Text.StringBuilder str)
		{
			if (str.Length > 0)
			{
				str.Append(',');
			}
		}
		
		/// <param name="aString">
		/// </param>
		protected virtual void  conformGender(System.String aString)
		{
			
			if (aString.Equals(""))
			{
				// its okay to leave the gender as an empty string, then
				//developer doesn't need to create 'null-checking' code for this property
				return ;
			}
			
			// Only the first letter matters, in any case: "male", "m" and "Male" all become "M";
			// anything not starting with M or F is rejected.
			System.String toUpperString = aString.ToUpper();
			// "M" or male
			if (toUpperString.StartsWith("M"))
			{
				gender = "M";
			}
				// "F" or female
			else if (toUpperString.StartsWith("F"))
			{
				gender = "F";
			}
			else
			{
				throw new System.ArgumentException("Invalid gender:" + aString);
			}
		}
	}
}
