namespace veldania.med.mdo
{
	using System;
	
	/// <summary>Core Medication bean, with distinct statuses relevant to our domain of choice<br/>
	/// <br/>
	/// FYI, RPC data on medication statuses received:<br/>
	/// Active Statuses:<br/>
	/// -------------------<br/>
	/// ACTIVE<br/>
	/// HOLD<br/>
	/// SUSPENDED<br/>
	/// CURRENTLY ACTIVE<br/>
	/// PROVIDER HOLD<br/>
	/// REFILL<br/>
	/// ON CALL<br/>
	/// -------------------<br/>
	/// Pending statuses:<br/>
	/// ---------------------<br/>
	/// NON-VERIFIED (CSA)<br/>
	/// DRUG INTERACTIONS<br/>
	/// INCOMPLETE<br/>
	/// PENDING<br/>
	/// ---------------------<br/>
	/// Inactive Statuses:<br/>
	/// -----------------------<br/>
	/// DONE<br/>
	/// EXPIRED<br/>
	/// DISCONTINUED<br/>
	/// DELETED<br/>
	/// DISCONTINUED BY PROVIDER<br/>
	/// DISCONTINUED (EDIT)<br/>
	/// -----------------------<br/></summary>
	[Serializable]
	public class Medication : AbstractMedication, IMedication
	{
		/// <summary>
		/// 0 is active, 1 pending and 2 inactive. In this class only the Status setter changes it,
		/// so a medication whose status was never set reports IsActive.
		/// </summary>
		protected int _statusGroup = 0;
		
		protected string _pharmId = null;
		
		protected IOrder _order;
		
		protected string _refills = null;
		
		protected IVisitType _visitType = null;
		
		protected IMedicationType _medType = null;
		
		protected string _srvSeq;
		
		public string PharmacyId
		{
			get
			{
				return _pharmId;
			}
			
			set
			{
				_pharmId = value;
			}
			
		}
		public IOrder Order
		{
			get
			{
				return _order;
			}
			
			set
			{
				_order = value;
			}
			
		}
		public bool IsActive
		{
			get
			{
				return _statusGroup == 0;
			}
			
		}
		public bool IsPending
		{
			get
			{
				return _statusGroup == 1;
			}
			
		}
		public bool IsInactive
		{
			get
			{
				return _statusGroup == 2;
			}
			
		}
		public System.String Refills
		{
			get
			{
				return _refills;
			}
			
			set
			{
				_refills = value;
			}
			
		}
		public IVisitType VisitType
		{
			get
			{
				return _visitType;
			}
			
			set
			{
				_visitType = value;
			}
			
		}
		public IMedicationType MedicationType
		{
			get
			{
				return _medType;
			}
			
			set
			{
				_medType = value;
			}
			
		}

		public string SrvSeq
		{
			get
			{
				return _srvSeq;
			}

			set
			{
				_srvSeq = value;
			}

		}
		/// <summary> Given a particular status, set the group it belongs to and set the status</summary>
		/// <param name="stat">
		/// </param>
		/// <returns> String
		/// </returns>
		override public System.String Status
		{
			get
			{
				return base.Status;
			}

			set
			{
				
				base.Status = value;
				// Be sure to upcase!
				if (_status == null)
				{
					// When _status is null after the base setter, the group keeps its previous
					// value.
					return;
				}
				// Carets wrap the value so that only whole entries match. For example "EDIT"
				// becomes "^EDIT^", which does not occur inside "^DISCONTINUED (EDIT)^".
				string upStatus = "^" + value.ToUpper () + "^";
				if ("^ACTIVE^CURRENTLY ACTIVE^REFILL^HOLD^SUSPENDED^PROVIDER HOLD^ON CALL^".Contains (upStatus))
				{
					_statusGroup = 0;
				}
				else if ("^NON-VERIFIED^NON-VERIFIED (CSA)^DRUG INTERACTIONS^INCOMPLETE^PENDING^".Contains (upStatus))
				{
					_statusGroup = 1;
				}
				else if ("^DONE^EXPIRED^DISCONTINUED^DELETED^DISCONTINUED BY PROVIDER^DISCONTINUED (EDIT)^REINSTATED^RENEWED^".Contains (upStatus))
				{
					// REINSTATED and RENEWED count as inactive. A status found in none of the
					// lists leaves the group unchanged.
					_statusGroup = 2;
				}
				return ;
			}

		}
	}
}
