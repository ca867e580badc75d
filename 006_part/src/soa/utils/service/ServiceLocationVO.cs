using System;
using System.Xml.Serialization;
using veldania.med.soa.utils.enumeration;

namespace veldania.med.soa.utils.service
{
    /// <summary>
    /// Holds one location of a service; each property maps onto a SOAP element of the same name.
    /// </summary>
    [SoapTypeAttribute("ServiceLocationVO", "java:veldania.med.soa.utils.service")]
	public class ServiceLocationVO 
	{
		private string _credential;
		private string _factoryLocation;
		private string _location;
		private int _locationId;
		private string _principal;
		private int _priority;
		private string _provider;
		/// <summary>
		/// Stays null until set, since nothing here creates a default ServiceState.
		/// </summary>
		private ServiceState _state;
		private string _url;

		public string credential
		{
			get
			{
				return _credential;
			}
			set
			{
				_credential = value;
			}
		}

		public string factoryLocation
		{
			get
			{
				return _factoryLocation;
			}
			set
			{
				_factoryLocation = value;
			}
		}

		public string location
		{
			get
			{
				return _location;
			}
			set
			{
				_location = value;
			}
		}

		public int locationId
		{
			get
			{
				return _locationId;
			}
			set
			{
				_locationId = value;
			}
		}

		public string principal
		{
			get
			{
				return _principal;
			}
			set
			{
				_principal = value;
			}
		}

		public int priority
		{
			get
			{
				return _priority;
			}
			set
			{
				_priority = value;
			}
		}

		public string provider
		{
			get
			{
				return _provider;
			}
			set
			{
				_provider = value;
			}
		}

		public ServiceState state
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
			}
		}

		public string url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}

		/// <summary>
		/// Returns which attribute is being used to locate the service.  It will
		/// return Location if it is available.  If Location is not available then it will
		/// return URL.
		/// </summary>
		/// <returns>Returns a String either Location or URL.  If neither are available 'null' returns.</returns>
		public String getTarget() {
			// Location wins whenever it is non-empty. An empty or null location falls back to url,
			// which may itself be null. For example, location "" and url "u" give "u".
			String target = "";
			if(location != null && location.Length > 0) {
				target = location;
			}
			else {
				// Defaults to URL in case its' not set this would still be null
				target = url;
			}
			return target;
		}
	}
}
