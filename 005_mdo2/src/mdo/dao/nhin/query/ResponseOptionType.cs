namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
    public class ResponseOptionType {
        
        private ResponseOptionTypeReturnType returnTypeField;
        
        private bool returnComposedObjectsField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ResponseOptionTypeReturnType returnType {
            get {
                return this.returnTypeField;
            }
            set {
                this.returnTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool returnComposedObjects {
            get {
                return this.returnComposedObjectsField;
            }
            set {
                this.returnComposedObjectsField = value;
            }
        }
    }
}
