/*
 * Models a service's lifecycle state for SOAP exchange. SoapEnum pins each member's wire value,
 * and the ServiceState wrapper holds one value, which the serializer reads and writes through
 * currentServiceState. fromEnum builds a wrapper and folds unrecognized inputs into _UNKNOWN.
 */
using System;
using System.Xml.Serialization;

namespace veldania.med.soa.utils.enumeration
{
    public enum ServiceStateEnum {
        [SoapEnum("-1")]_UNKNOWN = -1,
        [SoapEnum("0")]_RETIRED = 0,
        [SoapEnum("1")]_AVAILABLE = 1,
        [SoapEnum("2")]_BALK = 2
    }
    
    [SoapTypeAttribute("ServiceStateEnum", "java:veldania.med.soa.utils.enum")]
	public class ServiceState 
	{
    	private ServiceStateEnum _value;

  	  public ServiceState(){}

        public ServiceStateEnum currentServiceState 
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

		public ServiceState(ServiceStateEnum e)
		{
			_value = e;
		}

		/// <summary>
		/// Any value outside _RETIRED, _AVAILABLE and _BALK becomes _UNKNOWN; for example,
		/// (ServiceStateEnum)7 yields a wrapper holding _UNKNOWN.
		/// </summary>
		public static ServiceState fromEnum( ServiceStateEnum _type)
		{
			switch(_type)
			{
				case ServiceStateEnum._RETIRED: return new ServiceState( ServiceStateEnum._RETIRED );
				case ServiceStateEnum._AVAILABLE: return new ServiceState( ServiceStateEnum._AVAILABLE );
				case ServiceStateEnum._BALK: return new ServiceState( ServiceStateEnum._BALK );
				default: return new ServiceState( ServiceStateEnum._UNKNOWN );
			}
		}

		public bool equals(Object o)
		{
    		return false;
		}
	}
}
