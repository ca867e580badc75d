using System;
using System.Collections;
using Spring.Collections;

/// <summary>	
/// There is a need to remove and transform objects based upon attributes of
/// those objects.  This class removes "no known allergy" entries from
/// facilities that also report an actual allergy.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	public class InvalidNkaFilter : IFilterTransform
	{
		virtual public System.String NkaNames
		{
			get
			{
				return nkaNames;
			}
			
			set
			{
				this.nkaNames = value;
			}
			
		}
		public System.String nkaNames = null;
		
		/// <summary> removes the "no known allergy" entries of each facility
		/// that also has an entry with an actual allergy.
		/// </summary>
		public virtual void  apply(System.Collections.IList objects)
		{
			// Without a list or NkaNames, the list is left untouched.
			if (objects != null && objects.Count >= 1 && nkaNames != null && nkaNames.Length >= 1)
			{
				HybridSet setWithAllergy = new HybridSet();
				IList nkaedAllergies = new System.Collections.ArrayList();
				int index;
				IAllergyRpt allergyRpt;
				for (index = 0; index < objects.Count; index++)
				{
					allergyRpt = objects[index] as IAllergyRpt;
					// Rows that are not IAllergyRpt or have no facility are never removed.
					if (allergyRpt != null && allergyRpt.Facility != null)
					{
						// This is a substring test: the lower-cased reactant must occur in
						// NkaNames, so NkaNames must be lower case. An empty reactant always
						// counts as no known allergy.
						if (allergyRpt.Reactants != null && nkaNames.IndexOf((System.String) allergyRpt.Reactants.ToLower()) > - 1)
						{
							nkaedAllergies.Add(allergyRpt);
						}
						else
						{
							setWithAllergy.Add(allergyRpt.Facility);
						}
					}
				}
				
				int j = 0;
				// Leaves only the entries from facilities that also report an actual allergy. The
				// index advances only when nothing was removed.
				while (j < nkaedAllergies.Count)
				{
					if (!(setWithAllergy.Contains(((IAllergyRpt) nkaedAllergies[j]).Facility)))
					{
						// no actual allergy at this facility: the entry stays
						nkaedAllergies.RemoveAt(j);
					}
					else
					{
						j = j + 1;
					}
				}
				
				setWithAllergy.Clear();
				if (nkaedAllergies.Count > 0)
				{
					for (int k = 0; k < nkaedAllergies.Count; k++)
					{
						// Removes by equality, one occurrence per entry.
						objects.Remove(nkaedAllergies[k]);
					}
					nkaedAllergies.Clear();
				}
			}
		}
	}
}
