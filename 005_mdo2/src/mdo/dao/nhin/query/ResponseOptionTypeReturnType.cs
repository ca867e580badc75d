namespace veldania.med.mdo.dao.nhin.query {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0")]
    public enum ResponseOptionTypeReturnType {
        
        ObjectRef,
        
        RegistryObject,
        
        LeafClass,
        
        LeafClassWithRepositoryItem,
    }
}
