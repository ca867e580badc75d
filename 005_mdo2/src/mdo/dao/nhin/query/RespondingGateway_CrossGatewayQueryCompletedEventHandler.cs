namespace veldania.med.mdo.dao.nhin.query {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void RespondingGateway_CrossGatewayQueryCompletedEventHandler(object sender, RespondingGateway_CrossGatewayQueryCompletedEventArgs e);
}
