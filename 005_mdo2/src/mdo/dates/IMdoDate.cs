using veldania.med.mdo.text;

namespace veldania.med.mdo.dates
{
    /// <summary>
    /// An MDO timestamp: text whose valid form is yyyyMMdd.HHmmss.
    /// </summary>
    public interface IMdoDate : ITextBasedField
    {
        /// <summary>The date part, yyyyMMdd.</summary>
        string Date
        {
            // In MdoDate, both parts are empty when the text is not a valid date.
            get;
        }

        /// <summary>The time part, HHmmss.</summary>
        string Time
        {
            get;
        }
    }
}
