namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// Result of a property lookup: the match code, the service's message, the report of a single match and the candidates of a multiple match.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fidelity.branevik.com/")]
    public class GetFisDataResult {
        
        private FisMatchCode matchCodeField;
        
        private string messageField;
        
        private ReportResult reportResultField;
        
        private Location[] locationsField;
        
        public FisMatchCode MatchCode {
            get {
                return this.matchCodeField;
            }
            set {
                this.matchCodeField = value;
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
        
        public ReportResult ReportResult {
            get {
                return this.reportResultField;
            }
            set {
                this.reportResultField = value;
            }
        }
        
        public Location[] Locations {
            get {
                return this.locationsField;
            }
            set {
                this.locationsField = value;
            }
        }
    }
}
