using System;
using System.Text;
using veldania.med.garrolor.util;

namespace veldania.med.mdo.parsing.format
{
	/// <summary> Date: Sep 8, 2006
	/// Time: 9:37:07 AM
	/// 
	/// Q&A
	/// What is the effective zero for?
	/// Answer: Values that are really close to zero but not quite zero can
	///         cause problems with string conversions.  If the value becomes a
	///         real small number and the string conversions decied to provide the
	///         value using the engineering notation (such as 1.4E-6) then the
	///         resulting string that is shown to clinicians may not be easilly
	///         understandable.  In these cases, we will effectivly use
	///         0.0 as our value if our value is within the effective zero range.
	///         I.e.  setEffectiveZero(1E-3) would use 0.0 increments
	/// 
	///</summary>
	public class DoubleFormat : IFormat
	{
		public DoubleFormat()
		{
		}
		public DoubleFormat(String pattern)
		{
			DoublePattern = pattern;
		}

		/// <summary> See if the string can be parsed in as an double.  If it can, then
		/// return true.  By default this method just checks to see if the
		/// parse operation throws a number format exception anywhere.
		/// override to do other things.
		/// 
		/// </summary>
		/// <param name="sValue">String
		/// </param>
		/// <returns> boolean
		/// </returns>
		public virtual Object parse(String data)
		{
		    // Null parses to 0.0. Other text goes through Double.Parse with the current culture
		    // and throws FormatException if it is not numeric.
		    return data != null ? Double.Parse(data) : (object) 0.0;
		}

		/// <summary>  </summary>
		/// <param name="numericString">String
		/// </param>
		/// <returns> doubel
		/// </returns>
		public virtual string formatText(Object item)
		{
			StringBuilder outstr = new StringBuilder();

			// Null and near-zero values both go through processZero, so they print the same. With
			// "0.00###", 1.5 gives "1.50" and 0.1234567 gives "0.12346". With no pattern, 0.00001
			// prints as "1E-05".
			if (item == null)
			{
				processZero(outstr);
			}
			else
			{
			// Unboxing requires a boxed double; an int or a string here throws
			// InvalidCastException.
			double cast = (double) item;
			// With the default bound of 1E-6, both 0.0000005 and -0.0000005 count as zero, but
			// 0.000001 itself does not.
			if (isEffectiveZero(cast))
			{
				processZero(outstr);
			}
			else
			{
				// Pull it out of the field object...use it to
				// format the string for display
				//its a number, so we're all well and good
				if (DoublePattern == null)
					outstr.Append(cast.ToString());
				else
					outstr.Append(cast.ToString(DoublePattern));
			}
			}

			return outstr.ToString();
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="str"></param>
        protected void processZero(StringBuilder str)
		{
			// Zero values should be returned as 0 instead of
            // 0.000691 or 0.0007 or 0.001 (depending on the pattern)

			// There are distinct options to show zero or not
			// if we show a zero (and we are following a double format)
			// show a 0 in the same format we would show a double value.
			if (IsShowZero)
			{
				// With the default pattern this prints "0.00", and without decimal zero it is a
				// plain "0". When IsShowZero is false nothing is appended, so the result is an
				// empty string.
				if (IsShowDecimalZero)
				{
					// Double *could be* null so we need to handle this
					if (DoublePattern == null)
						str.Append(0.0.ToString());
					else
						str.Append(0.0.ToString(DoublePattern));
				}
				else
				{
					// If there is just to be
					// a 0 (and a decimal), then do just
					// that.
					str.Append("0");
				}
			}
		}

		/// <summary>
		/// See if the value that was passed in is close enough to zero to be
		/// effectively zero.
		/// </summary>
		/// <param name="dText">d</param>
		/// <returns>boolean</returns>
		protected bool isEffectiveZero(double dText)
		{
			bool bEffectiveZero = false;
			// The comparison is strict. NaN is never below the bound, so it is formatted rather
			// than treated as zero.
			if (Math.Abs(dText) < EffectiveZero)
			{
				bEffectiveZero = true;
			}
			
			return bEffectiveZero;
		}

	    /// <summary>
	    /// Getter/setter for the effective Zero length of this double value.
	    /// </summary>
        protected double _effectiveZero = 0.000001;

        protected bool _showZero = true;
        protected bool _showDecimalZero = true;
        /// <summary>
        /// Shows at least two and at most five decimals, rounding beyond that.
        /// </summary>
        protected string doublePattern = "0.00###";

	    public virtual string DoublePattern
	    {
            get { return doublePattern; }
	        set { doublePattern = value; }
	    }

	    /// <summary>
        /// DefaultShowZero property provides access to the _defaultShowZero flag.
        /// This flag is used to tell if an empty value (null value / empty string) when formatted
        /// should be shown to the clinician as a Zero or not.  If it is to be shown, then
        /// the value of HGVConstants.SHOW_DECIMAL_ZERO defines if we show
        /// it as a 0 or a 0.0
        /// </summary>
        public virtual bool IsShowZero
        {
            get { return _showZero; }
            set { _showZero = value; }
        }

	    /// <summary>
        /// This flag is used to tell whether a 0 should be presented as
        /// 0 or 0.0
        /// </summary>
        public virtual bool IsShowDecimalZero
        {
            get { return _showDecimalZero; }
            set { _showDecimalZero = value; }
        }

	    /// <summary>
	    /// Getter/setter for the effective Zero length of this double value.
	    /// </summary>
	    public virtual double EffectiveZero
	    { 
		    set { _effectiveZero = value; }
            get { return _effectiveZero; }
	    }
	}
}
