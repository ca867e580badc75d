/*
 * Holds an outpatient prescription, from Name and Status to Qty, Rem and Sig, as virtual get/set
 * properties over protected fields, with one piece of behaviour: the detail flag. Storing the
 * detail text through Text also sets IsCheckedForDetail. Callers can therefore tell a prescription
 * whose detail was already fetched, even when that detail came back empty, from one that was never
 * looked up.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// An outpatient prescription. Setting its detail text marks it checked for detail.
	/// </summary>
	public class Rxop : AbstractClinicErrorAwareData, IRxop
	{
		/// <summary>
		/// False until Text is assigned or IsCheckedForDetail is set to true.
		/// </summary>
		protected bool checkedForDetail;
		protected string detailText;
		protected string name;
		protected string status;
		protected IMdoDate expireOrCancelDate;
		protected string orderNum;
		protected string pharmID;
		protected ITextBasedField rxNum;
		protected IDoubleText cost;
		protected IMdoDate issueDate;
		protected IMdoDate lastFillDate;
		protected string provider;
		protected string qty;
		protected string rem;
		protected string sig;

		public virtual string Name {
			get { return name; }
			set { name = value; }
		}
		public virtual string Status {
			get { return status; }
			set { status = value; }
		}
		public virtual IMdoDate ExpireOrCancelDate {
			get { return expireOrCancelDate; }
			set { expireOrCancelDate = value; }
		}
		public virtual string OrderNum {
			get { return orderNum; }
			set { orderNum = value; }
		}
		public virtual string PharmID {
			get { return pharmID; }
			set { pharmID = value; }
		}
		public virtual ITextBasedField RxNum {
			get { return rxNum; }
			set { rxNum = value; }
		}
		public virtual IDoubleText Cost {
			get { return cost; }
			set { cost = value; }
		}
		public virtual IMdoDate IssueDate {
			get { return issueDate; }
			set { issueDate = value; }
		}
		public virtual IMdoDate LastFillDate {
			get { return lastFillDate; }
			set { lastFillDate = value; }
		}
		public virtual string Provider {
			get { return provider; }
			set { provider = value; }
		}
		public virtual string Qty {
			get { return qty; }
			set { qty = value; }
		}
		public virtual string Rem {
			get { return rem; }
			set { rem = value; }
		}
		public virtual string Sig {
			get { return sig; }
			set { sig = value; }
		}
		public virtual bool IsCheckedForDetail {
			get { return checkedForDetail; }
			set { checkedForDetail = value; }
		}
		/// <summary>
		/// Overrides the inherited Text so that assigning any value, null or empty included, marks
		/// the prescription checked; only the IsCheckedForDetail setter can clear the flag again.
		/// </summary>
		public override string Text {
			get { return detailText; }
			set {
				detailText = value;
				checkedForDetail = true;
			}
		}
	}
}
