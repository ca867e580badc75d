namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="PersonNameType", Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommon")]
    public class PersonNameType1 {
        
        private string familyNameField;
        
        private string givenNameField;
        
        private CeType nameTypeField;
        
        private string secondNameOrInitialsField;
        
        public string familyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }
        
        public string givenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }
        
        public CeType nameType {
            get {
                return this.nameTypeField;
            }
            set {
                this.nameTypeField = value;
            }
        }
        
        public string secondNameOrInitials {
            get {
                return this.secondNameOrInitialsField;
            }
            set {
                this.secondNameOrInitialsField = value;
            }
        }
    }
}
