// Replacement for the CDS client library (veldania.med.cds.client, not served here): the CAIP delegate of the
// Clinical Data Service. It calls the service at the location CAIP bound it to: HTTP GET isAlive, and HTTP POST
// readClinicalData with the request's four values as a form; the answer's body is the VHIM XML. A communication
// failure is thrown as CaipInvocationException, so that the CAIP proxy rebinds and fails over.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using veldania.med.caip.client.businessdelegate;
using veldania.med.caip.client.exceptions;
using veldania.med.caip.client.location;
using veldania.med.soa.utils.service;

namespace veldania.med.cds.client
{
	public class CaipClinicalDataServiceDelegateWebService : ClinicalDataServiceInterface, BusinessDelegateWebService
	{
		protected ServiceFacadeWebService facade;

		public virtual BusinessDelegateInfo getBusinessDelegateInfo()
		{
			return new BusinessDelegateInfo(new ServiceVersionVO("1", "0", "0", "0"));
		}

		public virtual void setServiceFacade(ServiceFacadeWebService facade)
		{
			this.facade = facade;
		}

		public virtual bool isAlive()
		{
			return "true".Equals(call("isAlive", null));
		}

		public virtual string readClinicalData(string templateId, string filterData, string filterId, string requestId)
		{
			NameValueCollection form = new NameValueCollection();
			form.Add("templateId", templateId);
			form.Add("filterRequest", filterData);
			form.Add("filterId", filterId);
			form.Add("requestId", requestId);
			return call("readClinicalData", form);
		}

		protected virtual string call(string operation, NameValueCollection form)
		{
			string url = facade.getEndpoint().TrimEnd('/') + "/" + operation;
			try
			{
				using (WebClient client = new WebClient())
				{
					return form == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, form));
				}
			}
			catch (WebException ex)
			{
				throw new CaipInvocationException(operation + " at " + url + " failed: " + ex.Message, ex);
			}
		}
	}
}
