namespace veldania.med.mdo.dao.nhin.retrieve {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EntityDocRetrieveBindingSoap11", Namespace="urn:gov:hhs:fha:nhinc:entitydocretrieve")]
    public class EntityDocRetrieve : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RespondingGateway_CrossGatewayRetrieveOperationCompleted;
        
        public EntityDocRetrieve() {
            this.Url = "https://nhin-gateway.example:443/NHINAdapterGatewayDocRetrieve/EntityDocRetrieve";
        }
        
        public event RespondingGateway_CrossGatewayRetrieveCompletedEventHandler RespondingGateway_CrossGatewayRetrieveCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:RespondingGateway_CrossGatewayRetrieve", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetrieveDocumentSetResponse", Namespace="urn:ihe:iti:xds-b:2007")]
        public RetrieveDocumentSetResponseType RespondingGateway_CrossGatewayRetrieve([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommonentity")] RespondingGateway_CrossGatewayRetrieveRequestType RespondingGateway_CrossGatewayRetrieveRequest) {
            object[] results = this.Invoke("RespondingGateway_CrossGatewayRetrieve", new object[] {
                        RespondingGateway_CrossGatewayRetrieveRequest});
            return ((RetrieveDocumentSetResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginRespondingGateway_CrossGatewayRetrieve(RespondingGateway_CrossGatewayRetrieveRequestType RespondingGateway_CrossGatewayRetrieveRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RespondingGateway_CrossGatewayRetrieve", new object[] {
                        RespondingGateway_CrossGatewayRetrieveRequest}, callback, asyncState);
        }
        
        public RetrieveDocumentSetResponseType EndRespondingGateway_CrossGatewayRetrieve(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetrieveDocumentSetResponseType)(results[0]));
        }
        
        public void RespondingGateway_CrossGatewayRetrieveAsync(RespondingGateway_CrossGatewayRetrieveRequestType RespondingGateway_CrossGatewayRetrieveRequest) {
            this.RespondingGateway_CrossGatewayRetrieveAsync(RespondingGateway_CrossGatewayRetrieveRequest, null);
        }
        
        public void RespondingGateway_CrossGatewayRetrieveAsync(RespondingGateway_CrossGatewayRetrieveRequestType RespondingGateway_CrossGatewayRetrieveRequest, object userState) {
            if ((this.RespondingGateway_CrossGatewayRetrieveOperationCompleted == null)) {
                this.RespondingGateway_CrossGatewayRetrieveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRespondingGateway_CrossGatewayRetrieveOperationCompleted);
            }
            this.InvokeAsync("RespondingGateway_CrossGatewayRetrieve", new object[] {
                        RespondingGateway_CrossGatewayRetrieveRequest}, this.RespondingGateway_CrossGatewayRetrieveOperationCompleted, userState);
        }
        
        private void OnRespondingGateway_CrossGatewayRetrieveOperationCompleted(object arg) {
            if ((this.RespondingGateway_CrossGatewayRetrieveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RespondingGateway_CrossGatewayRetrieveCompleted(this, new RespondingGateway_CrossGatewayRetrieveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
