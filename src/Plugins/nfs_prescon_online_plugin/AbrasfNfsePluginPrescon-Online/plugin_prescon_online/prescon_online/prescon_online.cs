namespace proxy_prescon_online {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "5.1.0.5216-0e58df71")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NFSe - Prescon InformaticaBinding", Namespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
    public class NFSePresconInformatica : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public NFSePresconInformatica() {
            this.Url = "https://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php";
        }
        
        [SoapRpcMethod("http://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php#getToken", RequestNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/", ResponseNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
        [return: System.Xml.Serialization.SoapElementAttribute("retorno")]
        public string getToken(string strInscricaoMunicipal, string strSenha) {
            object[] results = this.Invoke("getToken", new object[] {
                        strInscricaoMunicipal,
                        strSenha});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetToken(string strInscricaoMunicipal, string strSenha, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getToken", new object[] {
                        strInscricaoMunicipal,
                        strSenha}, callback, asyncState);
        }
        
        public string EndgetToken(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [SoapRpcMethod("http://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php#getNextInvoice", RequestNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/", ResponseNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
        [return: System.Xml.Serialization.SoapElementAttribute("retorno")]
        public string getNextInvoice(string strToken) {
            object[] results = this.Invoke("getNextInvoice", new object[] {
                        strToken});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetNextInvoice(string strToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNextInvoice", new object[] {
                        strToken}, callback, asyncState);
        }
        
        public string EndgetNextInvoice(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [SoapRpcMethod("http://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php#getActivity", RequestNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/", ResponseNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
        [return: System.Xml.Serialization.SoapElementAttribute("retorno")]
        public string getActivity(string strToken) {
            object[] results = this.Invoke("getActivity", new object[] {
                        strToken});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetActivity(string strToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getActivity", new object[] {
                        strToken}, callback, asyncState);
        }
        
        public string EndgetActivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [SoapRpcMethod("http://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php#strJsonInvoice", RequestNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/", ResponseNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
        [return: System.Xml.Serialization.SoapElementAttribute("retorno")]
        public string setInvoice(string strJsonInvoice, string strToken) {
            object[] results = this.Invoke("setInvoice", new object[] {
                        strJsonInvoice,
                        strToken});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginsetInvoice(string strJsonInvoice, string strToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setInvoice", new object[] {
                        strJsonInvoice,
                        strToken}, callback, asyncState);
        }
        
        public string EndsetInvoice(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [SoapRpcMethod("http://www.nfevinhedo.com.br/ws.vinhedo/Servidor.php#strJsonCancelInvoice", RequestNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/", ResponseNamespace="http://www.nfevinhedo.com.br/ws.vinhedo/")]
        [return: System.Xml.Serialization.SoapElementAttribute("retorno")]
        public string setCancelNfeOnly(string strJsonCancelInvoice, string strToken) {
            object[] results = this.Invoke("setCancelNfeOnly", new object[] {
                        strJsonCancelInvoice,
                        strToken});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginsetCancelNfeOnly(string strJsonCancelInvoice, string strToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setCancelNfeOnly", new object[] {
                        strJsonCancelInvoice,
                        strToken}, callback, asyncState);
        }
        
        public string EndsetCancelNfeOnly(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
