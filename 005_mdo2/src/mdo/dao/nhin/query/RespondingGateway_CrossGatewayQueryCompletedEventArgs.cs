namespace veldania.med.mdo.dao.nhin.query {
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RespondingGateway_CrossGatewayQueryCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RespondingGateway_CrossGatewayQueryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AdhocQueryResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AdhocQueryResponse)(this.results[0]));
            }
        }
    }
}
