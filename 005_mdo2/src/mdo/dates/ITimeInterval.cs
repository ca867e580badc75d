namespace veldania.med.mdo.dates
{
    /// <summary>
    /// A query window: either explicit From and To dates or a number of days back from today.
    /// </summary>
    public interface ITimeInterval
    {
        IMdoDate FromDate
        {
            get;
        }

        IMdoDate ToDate
        {
            get;
        }

        /// <summary>
        /// When true, DateOffset gives the window in place of FromDate and ToDate.
        /// </summary>
        bool IsOffsetDate
        {
            get;
        }

        int DateOffset
        {
            get;
        }

        bool IsAllDates
        {
            get;
        }
    }
}
