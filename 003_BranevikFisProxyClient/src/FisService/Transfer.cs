namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// One transfer of the subject property.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BradfordTechnologies.SiteXData.com/BradfordTechnologies/")]
    public class Transfer {
        
        private string recordingDateField;
        
        private string salePriceField;
        
        private string salePriceCodeField;
        
        private string saleTypeField;
        
        private string typeCDField;
        
        private string typeFinancingField;
        
        private string documentNumberField;
        
        private string documentTypeField;
        
        private string documentTypeCodeField;
        
        private string bookField;
        
        private string pageField;
        
        private string multiAPNField;
        
        private string buyerNameField;
        
        private string buyerIDField;
        
        private string buyerVestingField;
        
        private string buyerMailCareOfNameField;
        
        private string buyerMailAddressField;
        
        private string buyerMailUnitTypeField;
        
        private string buyerMailUnitField;
        
        private string buyerMailCityField;
        
        private string buyerMailStateField;
        
        private string buyerMailZipField;
        
        private string sellerNameField;
        
        private string sellerIDField;
        
        private string lenderNameField;
        
        private string lenderTypeField;
        
        private string mortDocField;
        
        private string loan1AmountField;
        
        private string loan1TypeField;
        
        private string loan1RateField;
        
        private string loan1DueDateField;
        
        private string loan2AmountField;
        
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
        
        public string SalePriceCode {
            get {
                return this.salePriceCodeField;
            }
            set {
                this.salePriceCodeField = value;
            }
        }
        
        public string SaleType {
            get {
                return this.saleTypeField;
            }
            set {
                this.saleTypeField = value;
            }
        }
        
        public string TypeCD {
            get {
                return this.typeCDField;
            }
            set {
                this.typeCDField = value;
            }
        }
        
        public string TypeFinancing {
            get {
                return this.typeFinancingField;
            }
            set {
                this.typeFinancingField = value;
            }
        }
        
        public string DocumentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
            }
        }
        
        public string DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        public string DocumentTypeCode {
            get {
                return this.documentTypeCodeField;
            }
            set {
                this.documentTypeCodeField = value;
            }
        }
        
        public string Book {
            get {
                return this.bookField;
            }
            set {
                this.bookField = value;
            }
        }
        
        public string Page {
            get {
                return this.pageField;
            }
            set {
                this.pageField = value;
            }
        }
        
        public string MultiAPN {
            get {
                return this.multiAPNField;
            }
            set {
                this.multiAPNField = value;
            }
        }
        
        public string BuyerName {
            get {
                return this.buyerNameField;
            }
            set {
                this.buyerNameField = value;
            }
        }
        
        public string BuyerID {
            get {
                return this.buyerIDField;
            }
            set {
                this.buyerIDField = value;
            }
        }
        
        public string BuyerVesting {
            get {
                return this.buyerVestingField;
            }
            set {
                this.buyerVestingField = value;
            }
        }
        
        public string BuyerMailCareOfName {
            get {
                return this.buyerMailCareOfNameField;
            }
            set {
                this.buyerMailCareOfNameField = value;
            }
        }
        
        public string BuyerMailAddress {
            get {
                return this.buyerMailAddressField;
            }
            set {
                this.buyerMailAddressField = value;
            }
        }
        
        public string BuyerMailUnitType {
            get {
                return this.buyerMailUnitTypeField;
            }
            set {
                this.buyerMailUnitTypeField = value;
            }
        }
        
        public string BuyerMailUnit {
            get {
                return this.buyerMailUnitField;
            }
            set {
                this.buyerMailUnitField = value;
            }
        }
        
        public string BuyerMailCity {
            get {
                return this.buyerMailCityField;
            }
            set {
                this.buyerMailCityField = value;
            }
        }
        
        public string BuyerMailState {
            get {
                return this.buyerMailStateField;
            }
            set {
                this.buyerMailStateField = value;
            }
        }
        
        public string BuyerMailZip {
            get {
                return this.buyerMailZipField;
            }
            set {
                this.buyerMailZipField = value;
            }
        }
        
        public string SellerName {
            get {
                return this.sellerNameField;
            }
            set {
                this.sellerNameField = value;
            }
        }
        
        public string SellerID {
            get {
                return this.sellerIDField;
            }
            set {
                this.sellerIDField = value;
            }
        }
        
        public string LenderName {
            get {
                return this.lenderNameField;
            }
            set {
                this.lenderNameField = value;
            }
        }
        
        public string LenderType {
            get {
                return this.lenderTypeField;
            }
            set {
                this.lenderTypeField = value;
            }
        }
        
        public string MortDoc {
            get {
                return this.mortDocField;
            }
            set {
                this.mortDocField = value;
            }
        }
        
        public string Loan1Amount {
            get {
                return this.loan1AmountField;
            }
            set {
                this.loan1AmountField = value;
            }
        }
        
        public string Loan1Type {
            get {
                return this.loan1TypeField;
            }
            set {
                this.loan1TypeField = value;
            }
        }
        
        public string Loan1Rate {
            get {
                return this.loan1RateField;
            }
            set {
                this.loan1RateField = value;
            }
        }
        
        public string Loan1DueDate {
            get {
                return this.loan1DueDateField;
            }
            set {
                this.loan1DueDateField = value;
            }
        }
        
        public string Loan2Amount {
            get {
                return this.loan2AmountField;
            }
            set {
                this.loan2AmountField = value;
            }
        }
    }
}
