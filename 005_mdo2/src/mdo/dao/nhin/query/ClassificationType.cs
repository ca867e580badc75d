namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public class ClassificationType : RegistryObjectType {
        
        private string classificationSchemeField;
        
        private string classifiedObjectField;
        
        private string classificationNodeField;
        
        private string nodeRepresentationField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string classificationScheme {
            get {
                return this.classificationSchemeField;
            }
            set {
                this.classificationSchemeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string classifiedObject {
            get {
                return this.classifiedObjectField;
            }
            set {
                this.classifiedObjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string classificationNode {
            get {
                return this.classificationNodeField;
            }
            set {
                this.classificationNodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nodeRepresentation {
            get {
                return this.nodeRepresentationField;
            }
            set {
                this.nodeRepresentationField = value;
            }
        }
    }
}
