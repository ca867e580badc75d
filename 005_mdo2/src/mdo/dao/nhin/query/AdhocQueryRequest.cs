#pragma warning disable 1591

namespace veldania.med.mdo.dao.nhin.query {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AdhocQueryRequest : RegistryRequestType {
        
        private ResponseOptionType responseOptionField;
        
        private AdhocQueryType adhocQueryField;
        
        private bool federatedField;
        
        private string federationField;
        
        private string startIndexField;
        
        private string maxResultsField;
        
        public AdhocQueryRequest() {
            this.federatedField = false;
            this.startIndexField = "0";
            this.maxResultsField = "-1";
        }
        
        public ResponseOptionType ResponseOption {
            get {
                return this.responseOptionField;
            }
            set {
                this.responseOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
        public AdhocQueryType AdhocQuery {
            get {
                return this.adhocQueryField;
            }
            set {
                this.adhocQueryField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool federated {
            get {
                return this.federatedField;
            }
            set {
                this.federatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string federation {
            get {
                return this.federationField;
            }
            set {
                this.federationField = value;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("-1")]
        public string maxResults {
            get {
                return this.maxResultsField;
            }
            set {
                this.maxResultsField = value;
            }
        }
    }
}

#pragma warning restore 1591
