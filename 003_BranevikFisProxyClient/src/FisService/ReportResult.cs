namespace Branevik.FisProxyClient.FisService {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BradfordTechnologies.SiteXData.com/BradfordTechnologies/")]
    public class ReportResult {
        
        private AssessmentInfo assessmentInfoField;
        
        private Transfer[] transferHistoryField;
        
        private ComparableSale[] comparableSalesField;
        
        public AssessmentInfo AssessmentInfo {
            get {
                return this.assessmentInfoField;
            }
            set {
                this.assessmentInfoField = value;
            }
        }
        
        public Transfer[] TransferHistory {
            get {
                return this.transferHistoryField;
            }
            set {
                this.transferHistoryField = value;
            }
        }
        
        public ComparableSale[] ComparableSales {
            get {
                return this.comparableSalesField;
            }
            set {
                this.comparableSalesField = value;
            }
        }
    }
}
