namespace veldania.med.mdo.dao.nhin.query {
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0")]
    public class RegistryErrorList {
        
        private RegistryError[] registryErrorField;
        
        private string highestSeverityField;
        
        [System.Xml.Serialization.XmlElementAttribute("RegistryError")]
        public RegistryError[] RegistryError {
            get {
                return this.registryErrorField;
            }
            set {
                this.registryErrorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string highestSeverity {
            get {
                return this.highestSeverityField;
            }
            set {
                this.highestSeverityField = value;
            }
        }
    }
}
