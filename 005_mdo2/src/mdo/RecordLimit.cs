namespace veldania.med.mdo
{
	/// <summary>
	/// The most records a query returns; 0 or less means no limit.
	/// </summary>
	public class RecordLimit : IRecordLimit
	{
		protected int limit;

		public RecordLimit(int limit)
		{
			this.limit = limit;
		}

		public virtual int Value
		{
			get { return limit; }
			set { limit = value; }
		}

		public virtual bool IsUnlimited
		{
			// Anything below 1 means unlimited: a Value of 0 or -5 gives true, and 1 gives false.
			get { return limit < 1; }
		}

		public virtual int CompareTo(object other)
		{
			return limit.CompareTo(((IRecordLimit)other).Value);
		}
	}
}
