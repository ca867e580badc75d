namespace veldania.med.mdo.dao.nhin.query {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EntityDocQueryBindingSoap11", Namespace="urn:gov:hhs:fha:nhinc:entitydocquery")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegistryRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegistryResponseType))]
    public class EntityDocQuery : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RespondingGateway_CrossGatewayQueryOperationCompleted;
        
        private RespondingGateway_CrossGatewayQueryCompletedEventHandler RespondingGateway_CrossGatewayQueryCompletedEvent;
        
        /// <remarks/>
        public EntityDocQuery() {
            this.Url = "https://nhin-gateway.example:443/NHINAdapterGatewayDocQuery/EntityDocQuery";
        }
        
        /// <remarks/>
        public event RespondingGateway_CrossGatewayQueryCompletedEventHandler RespondingGateway_CrossGatewayQueryCompleted {
            add {
                RespondingGateway_CrossGatewayQueryCompletedEvent += value;
            }
            remove {
                RespondingGateway_CrossGatewayQueryCompletedEvent -= value;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:RespondingGateway_CrossGatewayQuery", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("AdhocQueryResponse", Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
        public AdhocQueryResponse RespondingGateway_CrossGatewayQuery([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommonentity")] RespondingGateway_CrossGatewayQueryRequestType RespondingGateway_CrossGatewayQueryRequest) {
            object[] results = this.Invoke("RespondingGateway_CrossGatewayQuery", new object[] {
                        RespondingGateway_CrossGatewayQueryRequest});
            return ((AdhocQueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRespondingGateway_CrossGatewayQuery(RespondingGateway_CrossGatewayQueryRequestType RespondingGateway_CrossGatewayQueryRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RespondingGateway_CrossGatewayQuery", new object[] {
                        RespondingGateway_CrossGatewayQueryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public AdhocQueryResponse EndRespondingGateway_CrossGatewayQuery(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AdhocQueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RespondingGateway_CrossGatewayQueryAsync(RespondingGateway_CrossGatewayQueryRequestType RespondingGateway_CrossGatewayQueryRequest) {
            this.RespondingGateway_CrossGatewayQueryAsync(RespondingGateway_CrossGatewayQueryRequest, null);
        }
        
        /// <remarks/>
        public void RespondingGateway_CrossGatewayQueryAsync(RespondingGateway_CrossGatewayQueryRequestType RespondingGateway_CrossGatewayQueryRequest, object userState) {
            if ((this.RespondingGateway_CrossGatewayQueryOperationCompleted == null)) {
                this.RespondingGateway_CrossGatewayQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRespondingGateway_CrossGatewayQueryOperationCompleted);
            }
            this.InvokeAsync("RespondingGateway_CrossGatewayQuery", new object[] {
                        RespondingGateway_CrossGatewayQueryRequest}, this.RespondingGateway_CrossGatewayQueryOperationCompleted, userState);
        }
        
        private void OnRespondingGateway_CrossGatewayQueryOperationCompleted(object arg) {
            if ((this.RespondingGateway_CrossGatewayQueryCompletedEvent != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RespondingGateway_CrossGatewayQueryCompletedEvent(this, new RespondingGateway_CrossGatewayQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RegistryResponseType {
        
        private SlotType1[] responseSlotListField;
        
        private RegistryErrorList registryErrorListField;
        
        private string statusField;
        
        private string requestIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Slot", Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0", IsNullable=false)]
        public SlotType1[] ResponseSlotList {
            get {
                return this.responseSlotListField;
            }
            set {
                this.responseSlotListField = value;
            }
        }
        
        /// <remarks/>
        public RegistryErrorList RegistryErrorList {
            get {
                return this.registryErrorListField;
            }
            set {
                this.registryErrorListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string requestId {
            get {
                return this.requestIdField;
            }
            set {
                this.requestIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdhocQueryResponse : RegistryResponseType {
        
        private IdentifiableType[] registryObjectListField;
        
        private IdentifiableType[] identifiableListField;
        
        private string startIndexField;
        
        private string totalResultCountField;
        
        public AdhocQueryResponse() {
            this.startIndexField = "0";
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
        [System.Xml.Serialization.XmlArrayItemAttribute("ExtrinsicObject", IsNullable=false)]
        public ExtrinsicObjectType[] RegistryObjectList {
            get {
                return ((ExtrinsicObjectType[])(this.registryObjectListField));
            }
            set {
                this.registryObjectListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Identifiable", IsNullable=false)]
        public IdentifiableType[] IdentifiableList {
            get {
                return this.identifiableListField;
            }
            set {
                this.identifiableListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string startIndex {
            get {
                return this.startIndexField;
            }
            set {
                this.startIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string totalResultCount {
            get {
                return this.totalResultCountField;
            }
            set {
                this.totalResultCountField = value;
            }
        }
    }
}
