namespace veldania.med.mdo.dao.nhin.retrieve {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:ihe:iti:xds-b:2007")]
    public class RetrieveDocumentSetRequestTypeDocumentRequest {
        
        private string homeCommunityIdField;
        
        private string repositoryUniqueIdField;
        
        private string documentUniqueIdField;
        
        public string HomeCommunityId {
            get {
                return this.homeCommunityIdField;
            }
            set {
                this.homeCommunityIdField = value;
            }
        }
        
        public string RepositoryUniqueId {
            get {
                return this.repositoryUniqueIdField;
            }
            set {
                this.repositoryUniqueIdField = value;
            }
        }
        
        public string DocumentUniqueId {
            get {
                return this.documentUniqueIdField;
            }
            set {
                this.documentUniqueIdField = value;
            }
        }
    }
}
