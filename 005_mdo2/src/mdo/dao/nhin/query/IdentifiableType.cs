namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public class IdentifiableType {
        
        private SlotType1[] slotField;
        
        private string idField;
        
        private string homeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Slot")]
        public SlotType1[] Slot {
            get {
                return this.slotField;
            }
            set {
                this.slotField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string home {
            get {
                return this.homeField;
            }
            set {
                this.homeField = value;
            }
        }
    }
}
