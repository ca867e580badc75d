using System;
using veldania.med.garrolor.util;
using veldania.med.mdo.text;

namespace veldania.med.mdo.text
{
	/// <summary> Data accessor for all integer vital data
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
	
	public class IntegerText:AbstractNumberText, IIntegerText
	{
		/// <summary> Return a valid <code>integer</code> value.</summary>
		/// <summary> Set a valid <code>integer</code> value.
		/// 
		/// </summary>
		virtual public int Integer
		{
			get
			{
				return integer;
			}
			
			set
			{
				// Writes through the base Text rather than this class's parsing setter, so the
				// text is the plain decimal form (42 gives "42") and the value is marked valid.
				base.Text = value + "";
				integer = value;
				valid = true;
			}
			
		}
		
		protected int integer;
		
		
		/// <summary> Default constructor presenting a default <code>integerFormat</code>.
		/// 
		/// </summary>
		public IntegerText()
		{
			// call setInteger to initialize to 0
			Integer = 0;
		}
		
		
		/// <summary> Construct a <code>IntegerObject</code> to a specific integeral value determined by
		/// the string passed in.</summary>
		public IntegerText(System.String text)
		{
			// The Text setter fills integer and valid. On failure, integer is 0 and valid is
			// false.
			Text = text;
		}
		
		
		/// <summary> Compare with respect to integer values</summary>
		public override int CompareTo(System.Object other)
		{
			if (other is IIntegerText)
			{
				IIntegerText otherInt = (IIntegerText) other;
				if (IsValid && otherInt.IsValid)
				{
					return integer - otherInt.Integer;
				}
			}
			return base.CompareTo(other);
		}
		
		
		public  override bool Equals(System.Object other)
		{
			if (other is IIntegerText)
			{
				IIntegerText otherInt = (IIntegerText) other;
				if (IsValid && otherInt.IsValid)
				{
					return this.Integer == otherInt.Integer;
				}
			}
			return base.Equals(other);
		}
		
		
		public override int GetHashCode()
		{
			if (IsValid)
			{
				// A valid value hashes to itself, which matches Equals comparing Integer.
				return integer;
			}
			else
			{
				return base.GetHashCode();
			}
		}
		

		/// <summary>
		/// Keeps the raw text so the bad input can still be shown, while Integer reads 0.
		/// </summary>
		protected virtual void  setInvalid(System.String aString)
		{
			_text = aString;
			integer = 0;
			valid = false;
		}
		override public System.String Text
		{
			get
			{
				return base.Text;
			}
			
			set
			{
				// Null is stored as "" and marked invalid.
				if (value == null)
				{
					setInvalid("");
					return ;
				}
				
				// The trimmed text is parsed, but on failure the untrimmed value is what gets
				// stored.
				System.String aString = value.Trim();
				
				try
				{
					Integer = System.Int32.Parse(aString);
				}
				catch
				{
					// check to see if it is a decimal like "54.0054"
					try
					{
						double dbl = System.Double.Parse(aString);
						// A decimal is accepted only when it lies within effectiveZero of a whole
						// number, which is then used. "54.0" gives 54, and "54.0054" stays invalid
						// when effectiveZero is below 0.0054.
						if (System.Math.Abs(dbl - System.Math.Round(dbl)) > effectiveZero)
						{
							setInvalid(value);
						}
						else
						{
							Integer = (int) System.Math.Round(dbl);
						}
					}
					catch
					{
						setInvalid(value);
					}
					
				}
			}
			
		}
	}
}
