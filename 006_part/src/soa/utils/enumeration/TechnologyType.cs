/*
 * Wraps a technology kind for SOAP exchange and converts it to and from fixed display strings. The
 * enum's SoapEnum attributes set the wire values, and no member has the value 2. TechnologyType
 * stores one value, which the serializer sees through technologyType, while fromEnum, fromString
 * and toString translate between the enum, the wrapper and text using the same string constants.
 */
using System;
using System.Xml.Serialization;

namespace veldania.med.soa.utils.enumeration
{
    public enum TechnologyEnum {
        [SoapEnum("-1")]_UNKNOWN = -1,
        [SoapEnum("0")]_MOM = 0,
        [SoapEnum("1")]_JAVA_REMOTE = 1,
        [SoapEnum("3")]_LOCAL_OBJECT = 3,
        [SoapEnum("4")]_WEB_SERVICE = 4
    }

    [SoapTypeAttribute("TechnologyType", "java:veldania.med.soa.utils.enum")]
	public class TechnologyType 
	{
        /// <summary>
        /// fromString and toString both use these constants, so changing one changes both
        /// directions; fromString(toString()) restores each of the four named members.
        /// </summary>
        static private String _MOM_STR = "MOM";
        static private String _LOCAL_OBJECT_STR = "LocalObject";
        static private String _WEB_SERVICE_STR = "WebService";
        static private String _JAVA_REMOTE_STR = "JavaRemote";
        static private String _UNKNOWN_STR = "UNKNOWN";

        private TechnologyEnum _value;

		// Public no-arg constructor needed for XML Serialization
		public TechnologyType(){}

        public TechnologyEnum technologyType 
        {
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}        

		/// <summary>
		/// Because this constructor is private, other code builds instances through fromEnum,
		/// fromString, or the no-argument constructor followed by the technologyType setter.
		/// </summary>
		private TechnologyType(TechnologyEnum e)
		{
			_value = e;
		}

		/// <summary>
		/// Values with no case of their own, such as _UNKNOWN or (TechnologyEnum)2, produce
		/// _UNKNOWN.
		/// </summary>
		public static TechnologyType fromEnum( TechnologyEnum _type)
		{
			switch(_type)
			{
				case TechnologyEnum._MOM: return new TechnologyType( TechnologyEnum._MOM );
				case TechnologyEnum._LOCAL_OBJECT: return new TechnologyType( TechnologyEnum._LOCAL_OBJECT );
				case TechnologyEnum._WEB_SERVICE: return new TechnologyType( TechnologyEnum._WEB_SERVICE );
				case TechnologyEnum._JAVA_REMOTE: return new TechnologyType( TechnologyEnum._JAVA_REMOTE );
				default: return new TechnologyType( TechnologyEnum._UNKNOWN );
			}
		}

		public static TechnologyType fromString( String _type)
		{
			TechnologyType tech = null;
			
			// Matching is exact and case-sensitive: "WebService" gives _WEB_SERVICE, but
			// "webservice" gives _UNKNOWN. A null argument throws NullReferenceException, because
			// Equals is called on it.
			if(_type.Equals(_MOM_STR))
				tech = new TechnologyType( TechnologyEnum._MOM );
			else if(_type.Equals(_LOCAL_OBJECT_STR))
				tech = new TechnologyType( TechnologyEnum._LOCAL_OBJECT );
			else if(_type.Equals(_WEB_SERVICE_STR))
				tech = new TechnologyType( TechnologyEnum._WEB_SERVICE );
			else if(_type.Equals(_JAVA_REMOTE_STR))
				tech = new TechnologyType( TechnologyEnum._JAVA_REMOTE );
			else
				tech = new TechnologyType( TechnologyEnum._UNKNOWN );
	
			return tech;
		}

		/// <summary> 
		/// returns the underlying enum value
		/// </summary>
		public TechnologyEnum getValue()
		{
			return _value;
		}

		public bool equals(Object o) { return false; }

		public String toString()
		{
			// The string starts as "UNKNOWN", so any value not matched below, including _UNKNOWN
			// itself, prints as "UNKNOWN".
			String _str = _UNKNOWN_STR;
			if(_value == TechnologyEnum._MOM)
			    _str = _MOM_STR;
			else if(_value == TechnologyEnum._JAVA_REMOTE)
			    _str = _JAVA_REMOTE_STR;
			else if(_value == TechnologyEnum._LOCAL_OBJECT)
			    _str = _LOCAL_OBJECT_STR;
			else if(_value == TechnologyEnum._WEB_SERVICE)
			    _str = _WEB_SERVICE_STR;
			
      return _str;  
		}
	}
}
