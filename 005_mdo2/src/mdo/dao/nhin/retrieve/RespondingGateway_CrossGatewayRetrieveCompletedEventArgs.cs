namespace veldania.med.mdo.dao.nhin.retrieve {
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RespondingGateway_CrossGatewayRetrieveCompletedEventArgs : AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RespondingGateway_CrossGatewayRetrieveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RetrieveDocumentSetResponseType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RetrieveDocumentSetResponseType)(this.results[0]));
            }
        }
    }
}
