using veldania.med.garrolor.format;
using veldania.med.garrolor.util;
using System;

namespace veldania.med.mdo.parsing.format
{
	/// <summary> This format returns the value either passed in if it is not an observation value
	/// or the value for the observation value if it is for an observation value.
	/// 
	/// The double formatter specified will be used if the observation value is
	/// a double and the observation value is valid.  Generally, if the observation
	/// value is not valid you should have something in the text and we should be
	/// able to return it there.</summary>
	public class ObservationValueFormat : AbstractFormatTextOnly, IFormat
	{
        public IFormat _doubleFormat;

		public ObservationValueFormat()
		{
		}

		public ObservationValueFormat(IFormat doubleFormat)
		{
			DoubleFormat = doubleFormat;
		}

		public override string formatText(Object item)
		{
            if (item == null) return ""; //means "unknown"
		    if (!(item is IObservation)) return item.ToString();
		    IObservation obsV = (IObservation) item;
		    if (obsV.ObservationValue == null || obsV.ObservationValue.Text == null) return ""; //means "unknown"
		    // The type match is case-sensitive. Only valid double values are reformatted; for
		    // example, text "2" prints "2.0" and "3.14159265" prints "3.14159". Anything else
		    // returns the raw text.
		    if ("double".Equals(obsV.ObservationValue.ValueType) && obsV.ObservationValue.IsValid)
		        return
		            DoubleFormat.formatText(
		                DoubleFormat.parse(obsV.ObservationValue.Text));
		    return obsV.ObservationValue.Text;
		}

	    public virtual IFormat DoubleFormat
		{get
		    {
		        // Created lazily with "0.0####" on first use. Setting null makes the next read
		        // create it again.
		        if (_doubleFormat == null)
		        {
                    _doubleFormat = new DoubleFormat(@"0.0####");
		        }
		        return _doubleFormat;
		    }
		    set { _doubleFormat = value; }
		}
	}
}
