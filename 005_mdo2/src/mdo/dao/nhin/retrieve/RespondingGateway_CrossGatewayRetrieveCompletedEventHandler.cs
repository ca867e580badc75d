namespace veldania.med.mdo.dao.nhin.retrieve {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void RespondingGateway_CrossGatewayRetrieveCompletedEventHandler(object sender, RespondingGateway_CrossGatewayRetrieveCompletedEventArgs e);
}
