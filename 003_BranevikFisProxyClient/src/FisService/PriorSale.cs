namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// An earlier sale of a comparable.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BradfordTechnologies.SiteXData.com/BradfordTechnologies/")]
    public class PriorSale {
        
        private string recordingDateField;
        
        private string salePriceField;
        
        private string buyer1FirstNameField;
        
        private string buyer1LastNameField;
        
        private string buyer2FirstNameField;
        
        private string buyer2LastNameField;
        
        private string seller1FirstNameField;
        
        private string seller1LastNameField;
        
        private string seller2FirstNameField;
        
        private string seller2LastNameField;
        
        public string RecordingDate {
            get {
                return this.recordingDateField;
            }
            set {
                this.recordingDateField = value;
            }
        }
        
        public string SalePrice {
            get {
                return this.salePriceField;
            }
            set {
                this.salePriceField = value;
            }
        }
        
        public string Buyer1FirstName {
            get {
                return this.buyer1FirstNameField;
            }
            set {
                this.buyer1FirstNameField = value;
            }
        }
        
        public string Buyer1LastName {
            get {
                return this.buyer1LastNameField;
            }
            set {
                this.buyer1LastNameField = value;
            }
        }
        
        public string Buyer2FirstName {
            get {
                return this.buyer2FirstNameField;
            }
            set {
                this.buyer2FirstNameField = value;
            }
        }
        
        public string Buyer2LastName {
            get {
                return this.buyer2LastNameField;
            }
            set {
                this.buyer2LastNameField = value;
            }
        }
        
        public string Seller1FirstName {
            get {
                return this.seller1FirstNameField;
            }
            set {
                this.seller1FirstNameField = value;
            }
        }
        
        public string Seller1LastName {
            get {
                return this.seller1LastNameField;
            }
            set {
                this.seller1LastNameField = value;
            }
        }
        
        public string Seller2FirstName {
            get {
                return this.seller2FirstNameField;
            }
            set {
                this.seller2FirstNameField = value;
            }
        }
        
        public string Seller2LastName {
            get {
                return this.seller2LastNameField;
            }
            set {
                this.seller2LastNameField = value;
            }
        }
    }
}
