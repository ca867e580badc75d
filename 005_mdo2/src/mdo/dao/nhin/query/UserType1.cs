namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UserType", Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommon")]
    public class UserType1 {
        
        private PersonNameType1 personNameField;
        
        private HomeCommunityType orgField;
        
        private CeType roleCodedField;
        
        private string userNameField;
        
        public PersonNameType1 personName {
            get {
                return this.personNameField;
            }
            set {
                this.personNameField = value;
            }
        }
        
        public HomeCommunityType org {
            get {
                return this.orgField;
            }
            set {
                this.orgField = value;
            }
        }
        
        public CeType roleCoded {
            get {
                return this.roleCodedField;
            }
            set {
                this.roleCodedField = value;
            }
        }
        
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
}
