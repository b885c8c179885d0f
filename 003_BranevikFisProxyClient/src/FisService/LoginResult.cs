namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// Result of a sign-in: whether it succeeded, the service's message, the account's secret question, lookups remaining and expiry date.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fidelity.branevik.com/")]
    public class LoginResult {
        
        private bool successfulField;
        
        private string messageField;
        
        private string secretQuestionField;
        
        private int lookupsRemainingField;
        
        private System.DateTime expirationDateField;
        
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string SecretQuestion {
            get {
                return this.secretQuestionField;
            }
            set {
                this.secretQuestionField = value;
            }
        }
        
        public int LookupsRemaining {
            get {
                return this.lookupsRemainingField;
            }
            set {
                this.lookupsRemainingField = value;
            }
        }
        
        public System.DateTime ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
    }
}
