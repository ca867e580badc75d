using System;
using veldania.med.garrolor.text;
using veldania.med.mdo;

namespace veldania.med.mdo.text
{
	/// <summary> Data accessor for BLOOD_PRESSURE data
	/// (--- end ---).
	/// 
	/// <p><b>NOTE:</b> The Vital object methods within this I2B version are
	/// recursive upstream in erroneous return values to the super class of the
	/// same name.  Interface I2B_Vital replicates this issue carried over from I1B.
	/// 
	/// </summary>
	/// <version>  %I%, %G%
	/// </version>
	
	public class BloodPressureText:AbstractTextField, IBloodPressure
	{
		public virtual int Diastolic
		{
			get
			{
				return diastolic;
			}
			
		}
		public virtual int Systolic
		{
			get
			{
				return systolic;
			}
			
		}
		override public System.String Text
		{
			get
			{
				return base.Text;
			}
			
			set
			{
				// no need to pass ""
				System.String aString = value;
				// Null is replaced before it is stored and parsed, so Text reads back "" and
				// parseData never receives null.
				if (aString == null)
					aString = "";
				
				_text = aString;
				
				// parse them out
				parseData(aString);
			}
			
		}
		protected int diastolic;
		protected int systolic;
		
		
		/// <summary> Creates an empty bloodPressure with both <code>systolic</code> and
		/// <code>diastolic</code> are initialize to a value of <code>-1</code>.
		/// </summary>
		public BloodPressureText()
		{
			// -1 marks "no reading". parseData resets to the same values before each parse, so a
			// failed parse also leaves -1/-1.
			systolic = - 1;
			diastolic = - 1;
		}
		
		/// <summary> Construct a blood pressure based on a single blood pressure string
		/// 
		/// </summary>
		public BloodPressureText(System.String pressureData):this()
		{
            Text = pressureData;
        }
		
		/// <summary> Compares use <code>systolic</code> and <code>diastolic</code> fields as comparative values.</summary>
		public override int CompareTo(System.Object other)
		{
			// If either side is invalid, ordering falls back to the base comparison.
			if ((!IsValid) || !(other is BloodPressureText))
			{
				return base.CompareTo(other);
			}
			
			BloodPressureText bpt = (BloodPressureText) other;
			if (!bpt.IsValid)
			{
				return base.CompareTo(other);
			}
			
			// Systolic decides first and diastolic breaks ties, so 120/80 sorts before 130/70, and
			// 120/70 before 120/80.
			if (systolic == bpt.systolic)
			{
				return diastolic - bpt.diastolic;
			}
			else
			{
				return systolic - bpt.systolic;
			}
		}
		
		public  override bool Equals(System.Object other)
		{
			if (!IsValid)
			{
				return base.Equals(other);
			}
			
			if (!(other is BloodPressureText))
			{
				return base.Equals(other);
			}
			
			BloodPressureText bpt = (BloodPressureText) other;
			if (!bpt.IsValid)
			{
				return base.Equals(other);
			}
			
			return systolic == bpt.systolic && diastolic == bpt.diastolic;
		}
		
		
		public override int GetHashCode()
		{
			if (IsValid)
			{
				// The sum keeps equal readings hashing equal. 120/80 and 110/90 both hash to 200.
				return systolic + diastolic;
			}
			else
			{
				return base.GetHashCode();
			}
		}
		
		/// <summary> Parse a string into systolic / diastolic </summary>
		protected virtual void  parseData(System.String data)
		{
			valid = false;
			systolic = - 1;
			diastolic = - 1;
			
			// '/' is preferred, and a backslash is tried only when there is no '/'. Text with
			// neither stays invalid.
			int parseTarget = data.IndexOf((System.Char) '/');
			if (parseTarget < 0)
			{
				parseTarget = data.IndexOf((System.Char) '\\');
			}
			
			if (parseTarget < 0)
			{
				return ;
			}
			System.String sysPart = data.Substring((0) - (0), (parseTarget) - (0)).Trim();
			// An empty side counts as 0, so "120/" parses as 120 over 0 and a lone "/" as 0/0,
			// both valid.
			if ("".Equals(sysPart))
			{
				sysPart = "0";
			}
			System.String diaPart = data.Substring(parseTarget + 1).Trim();
			if ("".Equals(diaPart))
			{
				diaPart = "0";
			}
			
			// Both sides must pass isNumeric, or the reading stays invalid at -1/-1.
			if (StringUtils.isNumeric(sysPart) && StringUtils.isNumeric(diaPart))
			{
				valid = true;
				systolic = System.Int32.Parse(sysPart);
				diastolic = System.Int32.Parse(diaPart);
			}
		}

	}
}
