/*
 * Maps vital-sign names between three forms: upper-case VistA names, camelCase property names held
 * in the constants, and short value-type tags. The static constructor fills two lookup tables once
 * before any member is used. GetTypeTitleFromVistaName turns a VistA name into a property name.
 * The other two methods take that property name to find its type tag: one returns the tag, and the
 * other wraps it with a raw value in an ObValue. No method here changes either table after
 * construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using veldania.med.mdo.text;

//-------------------------------------------------------------------
///
/// Class VitalHelper
///
/// Helper to handle VistA vital naming and translation to more
/// acceptable names. 
///
namespace veldania.med.mdo
{
    public class VitalHelper
    {
	public const string BLOOD_GLUCOSE = "bloodGlucose";
	
	public const string BLOOD_PRESSURE = "bloodPressure";
	
	///
	/// The bodymass index
	public const string BMI = "bmi";

	public const string CENTRAL_VENOUS_PRESSURE = "centralVenousPressure";

	public const string CIRC_GIRTH = "circGirth";

	public const string FLOW_RATE = "flowRate";

	public const string HEIGHT = "height";

	public const string MESSAGE = "message";

	public const string O2_CONCENTRATION = "o2Concentration";

	public const string PAIN = "pain";

	public const string PULSE = "pulse";

	public const string PULSE_OX = "pulseOximetry";

	public const string RESPIRATION = "respiration";

	public const string TEMPERATURE = "temperature";

	public const string WEIGHT = "weight";


	public static readonly Type[] STRING_TYPE_ARY = { typeof(System.String) };
        /// <summary>
        /// Keys are upper-case VistA names and values are the camelCase constants. The keys must
        /// stay upper-case because GetTypeTitleFromVistaName upper-cases its input before the
        /// lookup.
        /// </summary>
        protected static IDictionary mdoName2PropertyNameMap;
        /// <summary>
        /// Keys are the camelCase constants and values are the type tags "double", "int", "bp" or
        /// "str". Lookups use the default case-sensitive string comparer, so "Pulse" does not match
        /// "pulse".
        /// </summary>
        protected static IDictionary<string, string> nameToTypeNameMap;

      	/// <summary>
      	/// Runs once before first use. Add throws on a duplicate key, so a repeated entry in either
      	/// table would make the type fail to initialize.
      	/// </summary>
      	static VitalHelper()
      	{
#region Names Map Attribute Init
		// A capacity of 15 matches the 15 entries added below; a new vital needs an entry here and
		// another in nameToTypeNameMap.
		mdoName2PropertyNameMap = new Hashtable(15);
		mdoName2PropertyNameMap.Add("BLOOD GLUCOSE", BLOOD_GLUCOSE);
		mdoName2PropertyNameMap.Add("BLOOD PRESSURE", BLOOD_PRESSURE);
		mdoName2PropertyNameMap.Add("CENTRAL VENOUS PRESSURE", CENTRAL_VENOUS_PRESSURE);
		mdoName2PropertyNameMap.Add("CIRCUMFERENCE/GIRTH", CIRC_GIRTH);
		mdoName2PropertyNameMap.Add("HEIGHT", HEIGHT);
		mdoName2PropertyNameMap.Add("PAIN", PAIN);
		mdoName2PropertyNameMap.Add("PULSE", PULSE);
		mdoName2PropertyNameMap.Add("PULSE OXIMETRY", PULSE_OX);
		mdoName2PropertyNameMap.Add("RESPIRATION", RESPIRATION);
		mdoName2PropertyNameMap.Add("TEMPERATURE", TEMPERATURE);
		mdoName2PropertyNameMap.Add("WEIGHT", WEIGHT);
		mdoName2PropertyNameMap.Add("MESSAGE", MESSAGE);
		mdoName2PropertyNameMap.Add("BMI", BMI);
		mdoName2PropertyNameMap.Add("FLOW RATE", FLOW_RATE);
		mdoName2PropertyNameMap.Add("O2 CONCENTRATION", O2_CONCENTRATION); 
#endregion
#region Names,Type Map Attribute Init
		// note the type identifiers are the same as VTQ
		// exceptions to VTQ: bp (needs its own type because of grid format)

		nameToTypeNameMap = new Dictionary<string, string>(15) ;
		nameToTypeNameMap.Add(BLOOD_GLUCOSE, "double");
		nameToTypeNameMap.Add(BLOOD_PRESSURE, "bp");
		nameToTypeNameMap.Add(CENTRAL_VENOUS_PRESSURE, "double");
		nameToTypeNameMap.Add(CIRC_GIRTH, "double");
		nameToTypeNameMap.Add(HEIGHT, "double");
		nameToTypeNameMap.Add(PAIN, "int");
		nameToTypeNameMap.Add(PULSE, "int");
		nameToTypeNameMap.Add(PULSE_OX, "double");
		nameToTypeNameMap.Add(RESPIRATION, "int");
		nameToTypeNameMap.Add(TEMPERATURE, "double");
		nameToTypeNameMap.Add(WEIGHT, "double");
		nameToTypeNameMap.Add(MESSAGE, "str");
		nameToTypeNameMap.Add(BMI, "double");
		nameToTypeNameMap.Add(FLOW_RATE, "double");
		nameToTypeNameMap.Add(O2_CONCENTRATION, "double");
#endregion
        }

	///
	/// Converts a VistA vital name to a nicer property name.
	///	returns null if vistaTypeName is null
	///     returns vistaTypeName.toUpper() if the mapping does not exist
	public static string GetTypeTitleFromVistaName(string vistaTypeName)
	{
		// This check comes before ToUpper, which would otherwise be called on null.
		if(vistaTypeName == null)
		{
			return null;
		}

		// The Hashtable indexer yields null for a missing key rather than throwing. For example,
		// "pulse oximetry" upper-cases to "PULSE OXIMETRY" and maps to "pulseOximetry".
		string rc  = (string)mdoName2PropertyNameMap[ vistaTypeName.ToUpper() ];
		if(rc == null)
		{
			// An unmapped name is returned upper-cased, so "Weight Loss" comes back as "WEIGHT
			// LOSS". That result then finds no tag in the other methods, which key on the
			// camelCase names.
			rc = vistaTypeName.ToUpper();
		}
		return rc;
	}

        ///
        /// get the implied vista name type, given the name attribute
        public static string GetVitalTypeNameFromPropertyName(string aName)
        {
            if (aName != null) 
            { 
                // The lock keeps the ContainsKey check and the indexer read together under the
                // map's monitor, against any other code that locks the same object.
                lock (nameToTypeNameMap)
                {
                    // For example, "bloodPressure" gives "bp", but the VistA form "BLOOD PRESSURE"
                    // is not a key and falls through to null.
                    if (nameToTypeNameMap.ContainsKey(aName)) 
                    { 
                        return nameToTypeNameMap[aName];
                    }
                }
            }
            return null;
        }

        public static ObValue GetVitalValueFromTypeTitle(string typeName, string aVal)
        {
            string vitalType = null;
            // Unlike the method above, this takes no lock. A null typeName makes
            // Dictionary.ContainsKey throw ArgumentNullException, while an unknown name leaves
            // vitalType null.
            if (nameToTypeNameMap.ContainsKey(typeName))
            {
                vitalType = nameToTypeNameMap[typeName];
            }

            // The ObValue gets the type tag first and the raw string second; for example,
            // ("pulse", "72") produces an ObValue built from ("int", "72").
            return new ObValue(vitalType, aVal);
        }

    }
}
