namespace Branevik.FisProxyClient.FisService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ResetPasswordCompletedEventHandler(object sender, ResetPasswordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetFisDataCompletedEventHandler(object sender, GetFisDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ChangeSecretCompletedEventHandler(object sender, ChangeSecretCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fidelity.branevik.com/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum FisMatchCode {
        
        SuccessfulNoExactMatch,
        
        SuccessfulMultipleMatch,
        
        SuccessfulNoError,
        
        UnsuccessfulInternalError,
        
        UnsuccessfulInvalidAddress,
        
        UnsuccessfulNoncoverageArea,
        
        UnsuccessfulNoLocationsFound,
        
        UnsuccessfulBranevikError,
    }
    
    /// <summary>
    /// The SOAP proxy of the FIS web service; each call signs with the user id and SHA1 password.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://fidelity.branevik.com/")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service() {
            this.Url = "http://localhost:8731/Service.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://fidelity.branevik.com/Login", RequestNamespace="http://fidelity.branevik.com/", ResponseNamespace="http://fidelity.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResult Login(string userId, string password) {
            object[] results = this.Invoke("Login", new object[] {
                        userId,
                        password});
            return ((LoginResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://fidelity.branevik.com/ChangePassword", RequestNamespace="http://fidelity.branevik.com/", ResponseNamespace="http://fidelity.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResult ChangePassword(string userId, string password, string newSha1Password) {
            object[] results = this.Invoke("ChangePassword", new object[] {
                        userId,
                        password,
                        newSha1Password});
            return ((GeneralResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://fidelity.branevik.com/ResetPassword", RequestNamespace="http://fidelity.branevik.com/", ResponseNamespace="http://fidelity.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResult ResetPassword(string userName, string secretAnswer) {
            object[] results = this.Invoke("ResetPassword", new object[] {
                        userName,
                        secretAnswer});
            return ((GeneralResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://fidelity.branevik.com/ChangeSecret", RequestNamespace="http://fidelity.branevik.com/", ResponseNamespace="http://fidelity.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeneralResult ChangeSecret(string userId, string password, string email, string secretQuestion, string secretAnswer) {
            object[] results = this.Invoke("ChangeSecret", new object[] {
                        userId,
                        password,
                        email,
                        secretQuestion,
                        secretAnswer});
            return ((GeneralResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://fidelity.branevik.com/GetFisData", RequestNamespace="http://fidelity.branevik.com/", ResponseNamespace="http://fidelity.branevik.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetFisDataResult GetFisData(string userId, string password, string street, string city, string state, string zip, string fips, string apn) {
            object[] results = this.Invoke("GetFisData", new object[] {
                        userId,
                        password,
                        street,
                        city,
                        state,
                        zip,
                        fips,
                        apn});
            return ((GetFisDataResult)(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public LoginResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LoginResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GeneralResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GeneralResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ResetPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ResetPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GeneralResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GeneralResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeSecretCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeSecretCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GeneralResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GeneralResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFisDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFisDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetFisDataResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetFisDataResult)(this.results[0]));
            }
        }
    }
}
