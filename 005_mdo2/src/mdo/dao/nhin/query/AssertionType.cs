namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommon")]
    public class AssertionType {
        
        private AddressType addressField;
        
        private string dateOfBirthField;
        
        private string explanationNonClaimantSignatureField;
        
        private bool haveSecondWitnessSignatureField;
        
        private bool haveSignatureField;
        
        private bool haveWitnessSignatureField;
        
        private HomeCommunityType homeCommunityField;
        
        private PersonNameType1 personNameField;
        
        private PhoneType phoneNumberField;
        
        private CeType purposeOfDisclosureCodedField;
        
        private AddressType secondWitnessAddressField;
        
        private PersonNameType1 secondWitnessNameField;
        
        private PhoneType secondWitnessPhoneField;
        
        private string sSNField;
        
        private string[] uniquePatientIdField;
        
        private UserType1 userInfoField;
        
        private AddressType witnessAddressField;
        
        private PersonNameType1 witnessNameField;
        
        private PhoneType witnessPhoneField;
        
        private bool authorizedField;
        
        public AddressType address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string dateOfBirth {
            get {
                return this.dateOfBirthField;
            }
            set {
                this.dateOfBirthField = value;
            }
        }
        
        public string explanationNonClaimantSignature {
            get {
                return this.explanationNonClaimantSignatureField;
            }
            set {
                this.explanationNonClaimantSignatureField = value;
            }
        }
        
        public bool haveSecondWitnessSignature {
            get {
                return this.haveSecondWitnessSignatureField;
            }
            set {
                this.haveSecondWitnessSignatureField = value;
            }
        }
        
        public bool haveSignature {
            get {
                return this.haveSignatureField;
            }
            set {
                this.haveSignatureField = value;
            }
        }
        
        public bool haveWitnessSignature {
            get {
                return this.haveWitnessSignatureField;
            }
            set {
                this.haveWitnessSignatureField = value;
            }
        }
        
        public HomeCommunityType homeCommunity {
            get {
                return this.homeCommunityField;
            }
            set {
                this.homeCommunityField = value;
            }
        }
        
        public PersonNameType1 personName {
            get {
                return this.personNameField;
            }
            set {
                this.personNameField = value;
            }
        }
        
        public PhoneType phoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        public CeType purposeOfDisclosureCoded {
            get {
                return this.purposeOfDisclosureCodedField;
            }
            set {
                this.purposeOfDisclosureCodedField = value;
            }
        }
        
        public AddressType secondWitnessAddress {
            get {
                return this.secondWitnessAddressField;
            }
            set {
                this.secondWitnessAddressField = value;
            }
        }
        
        public PersonNameType1 secondWitnessName {
            get {
                return this.secondWitnessNameField;
            }
            set {
                this.secondWitnessNameField = value;
            }
        }
        
        public PhoneType secondWitnessPhone {
            get {
                return this.secondWitnessPhoneField;
            }
            set {
                this.secondWitnessPhoneField = value;
            }
        }
        
        public string SSN {
            get {
                return this.sSNField;
            }
            set {
                this.sSNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("uniquePatientId")]
        public string[] uniquePatientId {
            get {
                return this.uniquePatientIdField;
            }
            set {
                this.uniquePatientIdField = value;
            }
        }
        
        public UserType1 userInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
            }
        }
        
        public AddressType witnessAddress {
            get {
                return this.witnessAddressField;
            }
            set {
                this.witnessAddressField = value;
            }
        }
        
        public PersonNameType1 witnessName {
            get {
                return this.witnessNameField;
            }
            set {
                this.witnessNameField = value;
            }
        }
        
        public PhoneType witnessPhone {
            get {
                return this.witnessPhoneField;
            }
            set {
                this.witnessPhoneField = value;
            }
        }
        
        public bool authorized {
            get {
                return this.authorizedField;
            }
            set {
                this.authorizedField = value;
            }
        }
    }
}
