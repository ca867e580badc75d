/*
 * Carries the fields a caller sends to look up a service (application, name, signature, site and
 * version) as SOAP-serializable properties, and renders them as a multi-line text block.
 * SoapInclude lets the serializer accept the derived ServiceInfoVO wherever this type is declared.
 */
using System;
using System.Xml.Serialization;

namespace veldania.med.soa.utils.service
{
	[SoapInclude(typeof(ServiceInfoVO))]

	[SoapTypeAttribute("ServiceInfoRequestVO", "java:veldania.med.soa.utils.service")]
	public class ServiceInfoRequestVO 
	{
		private System.String _application;
		private System.String _name;
		private System.String _signature;
		private System.String _site;
		private ServiceVersionVO _version;

		public System.String application
		{
			get
			{
				return _application;
			}
			set
			{
				_application = value;
			}
		}

		public System.String name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public System.String signature
		{
			get
			{
				return _signature;
			}
			set
			{
				_signature = value;
			}
		}

		public System.String site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}

		public ServiceVersionVO version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}


	    public override string ToString() 
	    {
	    	// Null string fields concatenate as empty text, and a null version is written as
	    	// empty, so the output always has all five labelled lines.
	    	String str =
	    		"Service Descriptor\n" +
	    		"\tApplication: " + _application + "\n" +
		    	"\tName: " + _name + "\n" +
		    	"\tSignature: " + _signature + "\n" +
		    	"\tSite: " + _site + "\n" +
		    	"\tVersion: " + (_version==null ? "" : _version.ToString());
	
	        return str;
	    }
	
	}
}
