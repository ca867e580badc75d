namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public class ClassificationSchemeType : RegistryObjectType {
        
        private ClassificationNodeType[] classificationNodeField;
        
        private bool isInternalField;
        
        private string nodeTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute("ClassificationNode")]
        public ClassificationNodeType[] ClassificationNode {
            get {
                return this.classificationNodeField;
            }
            set {
                this.classificationNodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isInternal {
            get {
                return this.isInternalField;
            }
            set {
                this.isInternalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string nodeType {
            get {
                return this.nodeTypeField;
            }
            set {
                this.nodeTypeField = value;
            }
        }
    }
}
