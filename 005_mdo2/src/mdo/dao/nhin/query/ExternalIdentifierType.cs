namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public class ExternalIdentifierType : RegistryObjectType {
        
        private string registryObjectField;
        
        private string identificationSchemeField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string registryObject {
            get {
                return this.registryObjectField;
            }
            set {
                this.registryObjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string identificationScheme {
            get {
                return this.identificationSchemeField;
            }
            set {
                this.identificationSchemeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
