using System;
using System.Text;
using veldania.med.garrolor.util;
using veldania.med.mdo.text;

namespace veldania.med.mdo.text
{
	
	/// <summary> Data accessor for all floating point vital data
	/// (...left pain score - no comma.
	/// - end ).
	/// 
	/// <p><b>VERY IMPORTANT:</b> This is a value object and its corresponding
	/// Broker version per the old model approach was a
	/// <code>Comparable</code> and presents <code>compareTo()</code>,
	/// <code>equals()</code> and <code>hashCode()</code> that
	/// compares <code>Text</code> field only.
	/// 
	/// </summary>
	/// <version>  %I%, %G%
	/// </version>
	
	public class DoubleText:AbstractNumberText, IDoubleText
	{
		/// <summary>
		/// This changes only the format. The current text keeps its old form until Double or Text
		/// is set again.
		/// </summary>
		virtual public int DecimalPlaces
		{
			set
			{
				if (value < 0)
					throw new System.ArgumentException("number of decimal places" + " must be greater than -1");
				
				if (value > 10)
					throw new System.ArgumentException("number of decimal places" + " must be less than 11");
				
				// The format gets one zero after the point per place, so 3 gives "0.000". Only 0
				// to 10 get past the checks above.
				System.Text.StringBuilder format = new System.Text.StringBuilder("0.");
				for (int i = 0; i < value; i++)
				{
					format.Append("0");
				}
				doubleFormat = format.ToString();
			}
			
		}
		/// <summary> This format is used with <code>number</code> to format the numeric
		/// value that will be used in the <code>text</code> field.
		/// </summary>
		virtual public System.String DoubleFormat
		{
			get
			{
				return doubleFormat;
			}
			
			set
			{
				doubleFormat = value;
			}
			
		}
		/// <summary> Return a valid <code>double</code> value.</summary>
		/// <summary> Set a valid <code>double</code> value.
		/// 
		/// </summary>
		virtual public double Double
		{
			get
			{
				return number;
			}
			
			set
			{
				// 20040628 - introduce minimal adjustment to prevent weird scientific notation stuff from surfacing.
				if (System.Math.Abs(value) < effectiveZero)
				{
					value = 0;
				}
				// The text is formatted and trimmed, but number keeps full precision: 1.234567
				// gives text "1.23457" while Double returns 1.234567.
				_text = removePaddedZeros(value.ToString(doubleFormat));
				number = value;
				valid = true;
			}
			
		}
		protected double number;
		protected System.String doubleFormat = "0.00000";
		
		
		/// <summary> Default constructor presenting a default <code>doubleFormat</code>.
		/// 
		/// </summary>
		public DoubleText()
		{
			number = 0.0;
			
			// call setDouble to initialize to 0.0
			Double = 0.0;
		}
		
		
		/// <summary> Construct a <code>DoubleObject</code> to a specific floating value determined by
		/// the string passed in.</summary>
		public DoubleText(System.String text):this()
		{
			number = 0.0;
			Text = text;
		}
		
		/// <summary> Construct a <code>DoubleObject</code> to a specific floating value determined by
		/// the string passed in and set the number of decimal points.</summary>
		public DoubleText(System.String text, int decPlaces):this(text)
		{
			DecimalPlaces = decPlaces;
			// Text is set again because this(text) formatted it with the default five places. It
			// now uses decPlaces.
			Text = text;
		}
		
		/// <summary> Compare with respect to double values</summary>
		public override int CompareTo(System.Object other)
		{
			if (!(other is IDoubleText))
			{
				return - 1;
			}
			
			IDoubleText otherText = (IDoubleText) other;
			if (IsValid && otherText.IsValid)
			{
				if (number > otherText.Double)
				{
					return 1;
				}
				if (number < otherText.Double)
				{
					return - 1;
				}
				return 0;
			}
			return base.CompareTo(other);
		}
		
		
		public  override bool Equals(System.Object other)
		{
			if (!(other is IDoubleText))
			{
				return false;
			}
			
			IDoubleText otherText = (IDoubleText) other;
			if (IsValid && otherText.IsValid)
			{
				if (number != otherText.Double)
				{
					return false;
				}
				return true;
			}
			
			// Two texts that are not both valid are equal only when both are invalid and hold the
			// same text.
			return IsValid == otherText.IsValid && BeanUtil.equalsNullSafe(Text, otherText.Text);
		}
		
		
		/// <summary>
		/// Drops trailing zeros after the point but keeps one digit: "2.50000" gives "2.5" and
		/// "3.00000" gives "3.0". Text without a point is returned unchanged.
		/// </summary>
		protected static System.String removePaddedZeros(System.String aString)
		{
			if (aString == null)
			{
				return null;
			}
			
			if (aString.IndexOf((System.Char) '.') < 0)
			{
				return aString;
			}
			
			// Trimming runs only once a point was found, so "100" keeps its zeros.
			aString = aString.TrimEnd('0');
			int dotPoint = aString.IndexOf((System.Char) '.');
			if (aString.Length == (dotPoint + 1))
			{
				aString = aString + '0';
			}
			
			return aString;
		}
		
		
		public override int GetHashCode()
		{
			if (IsValid)
			{
				// Hashes the number rather than the text, matching Equals, which compares numbers
				// when both are valid.
				return number.ToString().GetHashCode();
			}
			else
			{
				return BeanUtil.hashCodeNullSafe(_text);
			}
		}
		

		protected virtual void  setInvalid(System.String aString)
		{
			number = 0.0;
			valid = false;
			_text = aString;
		}
		override public System.String Text
		{
			get
			{
				return base.Text;
			}
			
			set
			{
				if (value == null)
				{
					setInvalid("");
					return ;
				}
				
				System.String aString = value.Trim();
				
				try
				{
					// Double.Parse follows the current culture. Any failure leaves the trimmed
					// input as text, number 0 and valid false.
					Double = System.Double.Parse(aString);
				}
				catch
				{
					setInvalid(aString);
				}
			}
			
		}
	}
}
