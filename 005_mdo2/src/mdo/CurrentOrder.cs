/*
 * Holds one current order: its item, status, start and stop dates, and detail text.
 * IsCheckedForDetail records whether that text has been set.
 */
using System;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// Title:        MDWS
	/// Description:  MDWS
	/// </summary>
	public class CurrentOrder : AbstractClinicErrorAwareData, ICurrentOrder
	{
		protected bool checkedForDetail;
		protected String detailText = "";
		protected String item = "";
		
		protected IMdoDate startDate;
		protected String status = "";
		protected IMdoDate stopDate;
		
		public CurrentOrder() { }
		
		public virtual string Item {
			get { return item; }
			set { item = value; }
		}
		public virtual IMdoDate StartDate {
			get { return startDate; }
			set { startDate = value; }
		}
		public virtual String Status {
			get { return status; }
			set { status = value; }
		}
		public virtual IMdoDate StopDate {
			get { return stopDate; }
			set { stopDate = value; }
		}
		public virtual bool IsCheckedForDetail {
			get { return checkedForDetail; }
			set { checkedForDetail = value; }
		}
		
		/// <summary>
		/// Assigning any detail text, even an empty string, sets checkedForDetail to true.
		/// </summary>
		public override String Text {
			get { return detailText; }
			set {
				detailText = value;
				checkedForDetail = true;
			}
		}
	}
}
