/*
 * Holds a supplemental feeding order: order and cancel dates as IMdoDate, plus one free-text
 * string each in Feeding10am, Feeding2pm and Feeding8pm. All are plain virtual get/set properties
 * over protected fields, with no validation.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// A supplemental feeding order.
	/// </summary>
	public class SuppFeeding : AbstractClinicalData, ISuppFeeding
	{
		protected IMdoDate orderDate;
		protected IMdoDate cancelDate;
		protected string feeding10am;
		protected string feeding2pm;
		protected string feeding8pm;

		public virtual IMdoDate OrderDate {
			get { return orderDate; }
			set { orderDate = value; }
		}
		public virtual IMdoDate CancelDate {
			get { return cancelDate; }
			set { cancelDate = value; }
		}
		public virtual string Feeding10am {
			get { return feeding10am; }
			set { feeding10am = value; }
		}
		public virtual string Feeding2pm {
			get { return feeding2pm; }
			set { feeding2pm = value; }
		}
		public virtual string Feeding8pm {
			get { return feeding8pm; }
			set { feeding8pm = value; }
		}
	}
}
