namespace veldania.med.mdo.dao.nhin.retrieve {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ihe:iti:xds-b:2007")]
    public class RetrieveDocumentSetResponseType {
        
        private RegistryResponseType registryResponseField;
        
        private RetrieveDocumentSetResponseTypeDocumentResponse[] documentResponseField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0")]
        public RegistryResponseType RegistryResponse {
            get {
                return this.registryResponseField;
            }
            set {
                this.registryResponseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentResponse")]
        public RetrieveDocumentSetResponseTypeDocumentResponse[] DocumentResponse {
            get {
                return this.documentResponseField;
            }
            set {
                this.documentResponseField = value;
            }
        }
    }
}
