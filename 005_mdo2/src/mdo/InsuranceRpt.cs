using veldania.med.mdo.dates;
namespace veldania.med.mdo
{
	/// <summary>Encapsulates data about Insurance</summary>
	public class InsuranceRpt : AbstractClinicalData, IInsuranceRpt
	{
		protected string company;
		
		protected string policy;
		
		protected string groupNum;
		
		protected string holder;
		
		protected IMdoDate effDate;
		
		protected IMdoDate expDate;
		
		/// <summary>Tell me what company is insuring. </summary>
		/// <returns> String companyName
		/// </returns>
		public string Company
		{
			// Plain holder: each value is stored as given with no checks, and all are null until
			// set.
			get
			{
				return company;
			}

			set
			{
				company = value;
			}

		}
		
		
		/// <summary>Tell me the policy number!</summary>
		/// <returns> String policyNumber
		/// </returns>
		public string Policy
		{
			
			get
			{
				return policy;
			}

			set
			{
				policy = value;
			}
		}
		
		/// <summary>Extra holder info for policies where necessary</summary>
		/// <returns> String groupNum
		/// </returns>
		public System.String GroupNum
		{
			get
			{
				return groupNum;
			}

			set
			{
				groupNum = value;
			}
		}
		
		/// <summary>Who the heck is this person?</summary>
		/// <returns> String holderID
		/// </returns>
		public System.String Holder
		{
			get
			{
				return holder;
			}

			set
			{
				holder = value;
			}
		}
		
		/// <summary>What is the effective date</summary>
		/// <returns> date
		/// </returns>
		public IMdoDate EffectiveDate
		{
			// Effective and expiration dates are set independently. Nothing here requires one to
			// precede the other, and either may be null.
			get
			{
				return effDate;
			}

			set
			{
				effDate = value;
			}

		}
		
		/// <summary>What is the expiration date</summary>
		/// <returns> date
		/// </returns>
		public IMdoDate ExpirationDate
		{
			get
			{
				return expDate;
			}

			set
			{
				expDate = value;
			}
		}
	}
}
