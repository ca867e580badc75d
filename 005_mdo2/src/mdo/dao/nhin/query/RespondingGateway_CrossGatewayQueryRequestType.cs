#pragma warning disable 1591

namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommonentity")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RespondingGateway_CrossGatewayQueryRequestType {
        
        private AdhocQueryRequest adhocQueryRequestField;
        
        private AssertionType assertionField;
        
        private NhinTargetCommunityType[] nhinTargetCommunitiesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
        public AdhocQueryRequest AdhocQueryRequest {
            get {
                return this.adhocQueryRequestField;
            }
            set {
                this.adhocQueryRequestField = value;
            }
        }
        
        public AssertionType assertion {
            get {
                return this.assertionField;
            }
            set {
                this.assertionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItem("nhinTargetCommunity", Namespace="urn:gov:hhs:fha:nhinc:common:nhinccommon", IsNullable=false)]
        public NhinTargetCommunityType[] NhinTargetCommunities {
            get {
                return this.nhinTargetCommunitiesField;
            }
            set {
                this.nhinTargetCommunitiesField = value;
            }
        }
    }
}

#pragma warning restore 1591
