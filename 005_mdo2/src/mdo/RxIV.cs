/*
 * Holds an IV medication order as virtual get/set properties over protected fields: start and stop
 * dates as IMdoDate, and rate, additives, solutions and schedule as unparsed strings. Nothing is
 * checked or derived, so a stop date before the start date is stored as given.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// An IV medication order.
	/// </summary>
	public class RxIV : AbstractClinicalData, IRxIV
	{
		protected IMdoDate startDate;
		protected IMdoDate stopDate;
		protected string rate;
		protected string additives;
		protected string solutions;
		protected string schedule;

		public virtual IMdoDate StartDate {
			get { return startDate; }
			set { startDate = value; }
		}
		public virtual IMdoDate StopDate {
			get { return stopDate; }
			set { stopDate = value; }
		}
		public virtual string Rate {
			get { return rate; }
			set { rate = value; }
		}
		public virtual string Additives {
			get { return additives; }
			set { additives = value; }
		}
		public virtual string Solutions {
			get { return solutions; }
			set { solutions = value; }
		}
		public virtual string Schedule {
			get { return schedule; }
			set { schedule = value; }
		}
	}
}
