using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary>
	/// What a query for one property of a patient asks for: a time window, a record limit and a report type.
	/// </summary>
	public class PropertyParameters : IPropertyParameters
	{
		protected ITimeInterval timeInterval;
		protected IRecordLimit recordLimit;
		protected string reportType;

		/// <summary>
		/// Leaves recordLimit null, which is not the same as an unlimited RecordLimit, so readers
		/// of RecordLimit must allow for null.
		/// </summary>
		public PropertyParameters(ITimeInterval timeInterval)
		{
			this.timeInterval = timeInterval;
		}

		public PropertyParameters(ITimeInterval timeInterval, int recordLimit) : this(timeInterval)
		{
			// A value of 0 or less still creates a limit object, one that reports IsUnlimited.
			this.recordLimit = new RecordLimit(recordLimit);
		}

		public virtual ITimeInterval TimeInterval
		{
			get { return timeInterval; }
			set { timeInterval = value; }
		}

		public virtual IRecordLimit RecordLimit
		{
			get { return recordLimit; }
			set { recordLimit = value; }
		}

		public virtual string ReportType
		{
			get { return reportType; }
			set { reportType = value; }
		}
	}
}
