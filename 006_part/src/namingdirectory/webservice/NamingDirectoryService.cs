/*
 * SOAP RPC client proxy for the naming directory web service. Each public method packs its
 * arguments into an object array, calls the inherited Invoke with the remote operation name, and
 * casts element 0 of the reply to the declared result type. Only retrieveService catches
 * SoapException; it passes the fault through convertSoapException, which reads the first element
 * of the fault detail and rebuilds it as a local CommonServicesException subclass carrying the
 * server's stack trace text. Every other method lets SoapException propagate unchanged. The
 * endpoint is fixed at construction through Url.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using veldania.med.namingdirectory.webservice.exceptions;
using veldania.med.namingdirectory.exceptions;
using veldania.med.soa.utils.service;
using veldania.med.soa.utils.enumeration;


namespace veldania.med.namingdirectory.webservice{
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="NamingDirectoryServicePort", Namespace="http://med.va.gov/NamingDirectoryService")]
	public class NamingDirectoryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <summary>
		/// Points at a hard-coded localhost endpoint; use the string overload to reach any other
		/// server.
		/// </summary>
		public NamingDirectoryService() {
			this.Url = "http://localhost:7001/NDSWebService/NamingDirectoryService";
		}
		public NamingDirectoryService(string url ) {
			this.Url = url;
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		public void updateService(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			// Operations that return nothing discard the Invoke result, and server faults surface
			// as a raw SoapException.
			this.Invoke("updateService", new object[] {
					serviceInfoVO});
		}

		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		public void loadServices(System.Object[] collection) {
			this.Invoke("loadServices", new object[] {
					collection});
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listServicesByVersion(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			System.Object[] results = this.Invoke("listServicesByVersion", new object[] {
					serviceInfoVO});
			// Invoke returns the reply values in order, so the "result" element is at index 0; the
			// elements stay untyped objects, and callers cast each one themselves.
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		public void removeService(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			this.Invoke("removeService", new object[] {
					serviceInfoVO});
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public veldania.med.soa.utils.service.ServiceInfoVO retrieveService(veldania.med.soa.utils.service.ServiceInfoRequestVO serviceInfoRequestVO) {
	
			// The try covers only the remote call and the cast, so an InvalidCastException from a
			// mismatched reply is not converted.
			try 
			{
				
				System.Object[] results = this.Invoke("retrieveService", new object[] {
					serviceInfoRequestVO});
		
				return ((veldania.med.soa.utils.service.ServiceInfoVO)(results[0]));
			}

			catch (SoapException soapException)
			{
				// convertSoapException returns rather than throws, so this throw raises either the
				// rebuilt exception or the original SoapException; rethrowing the original this
				// way resets its stack trace to this point.
				throw convertSoapException(soapException);
			}
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listServicesByServiceProvider(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			System.Object[] results = this.Invoke("listServicesByServiceProvider", new object[] {
					serviceInfoVO});
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listServicesByInterface(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			System.Object[] results = this.Invoke("listServicesByInterface", new object[] {
					serviceInfoVO});
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listServicesByName(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			System.Object[] results = this.Invoke("listServicesByName", new object[] {
					serviceInfoVO});
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public veldania.med.soa.utils.service.ServiceInfoVO retrieveServiceById(int intVal) {
			// Unlike retrieveService, this lookup does no fault conversion, so callers see a
			// SoapException.
			System.Object[] results = this.Invoke("retrieveServiceById", new object[] {
					intVal});
			return ((veldania.med.soa.utils.service.ServiceInfoVO)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		public void removeServiceById(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			this.Invoke("removeServiceById", new object[] {
					serviceInfoVO});
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listServicesByTechnology(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			System.Object[] results = this.Invoke("listServicesByTechnology", new object[] {
					serviceInfoVO});
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public veldania.med.soa.utils.service.ServiceLocationVO retrieveServiceLocationByID(int intVal) {
			System.Object[] results = this.Invoke("retrieveServiceLocationByID", new object[] {
					intVal});
			return ((veldania.med.soa.utils.service.ServiceLocationVO)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		[return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] listAllServices() {
			// The operation takes no parameters, so an empty argument array is sent.
			System.Object[] results = this.Invoke("listAllServices", new object[0]);
			return ((System.Object[])(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
		public void addService(veldania.med.soa.utils.service.ServiceInfoVO serviceInfoVO) {
			this.Invoke("addService", new object[] {
					serviceInfoVO});
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://med.va.gov/NamingDirectoryService", ResponseNamespace="http://med.va.gov/NamingDirectoryService")]
        [return: System.Xml.Serialization.SoapElementAttribute("result")]
		public System.Object[] retrieveLocationsByService(veldania.med.soa.utils.service.ServiceInfoRequestVO serviceInfoRequestVO) {
			System.Object[] results = this.Invoke("retrieveLocationsByService", new object[] {
					serviceInfoRequestVO});
			return ((System.Object[])(results[0]));
		}
		/// <summary>
		/// Maps a SOAP fault to a local exception by the local name of the detail's first element.
		/// For example, a detail whose first child is an element named NdsServiceFinderException,
		/// with first child text T, yields an NdsServiceFinderException whose fullStackTrace is T.
		/// Any other name, including NdsServiceCreateException and NdsServiceUpdateException,
		/// returns the SoapException unchanged.
		/// </summary>
		private Exception convertSoapException(SoapException soapException)
		{
			XmlNode details = soapException.Detail;
			// With no detail, or an empty one, there is nothing to map, so the original fault is
			// returned.
			if (details == null || details.FirstChild == null)
				return soapException;
			XmlNode nodeWithStackTrace = details.FirstChild;
			// The stack trace is read only from the text of that element's first child; any later
			// children are ignored.
			XmlNode stackTraceNode = nodeWithStackTrace.FirstChild;
			// LocalName drops any namespace prefix, so matching is on the bare element name, with
			// case-sensitive comparison.
			String exceptionName = nodeWithStackTrace.LocalName;
			if (exceptionName.Equals("NdsServiceFinderException"))
			{
				// The new exception gets no message and no inner exception; the server's detail
				// survives only in fullStackTrace.
				CommonServicesException ex = new NdsServiceFinderException();
				ex.fullStackTrace = stackTraceNode.InnerText; 
				return ex;
			}
			else if (exceptionName.Equals("NdsServiceException"))
			{
				CommonServicesException ex = new NdsServiceException();
				ex.fullStackTrace = stackTraceNode.InnerText;
				return ex;
			}
			else if (exceptionName.Equals("CommonServicesException"))
			{
				CommonServicesException ex = new CommonServicesException();
				ex.fullStackTrace = stackTraceNode.InnerText;
				return ex;
			}

			else
				return soapException;
		}
	}
}
