namespace veldania.med.mdo.dao.nhin.retrieve {
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0")]
    public class SlotType1 {
        
        private ValueListType valueListField;
        
        private string nameField;
        
        private string slotTypeField;
        
        public ValueListType ValueList {
            get {
                return this.valueListField;
            }
            set {
                this.valueListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string slotType {
            get {
                return this.slotTypeField;
            }
            set {
                this.slotTypeField = value;
            }
        }
    }
}
