namespace Branevik.FisProxyClient.FisService {
    
    /// <summary>
    /// A comparable sale near the subject, with its own prior sales.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BradfordTechnologies.SiteXData.com/BradfordTechnologies/")]
    public class ComparableSale {
        
        private string siteAddressField;
        
        private string siteUnitTypeField;
        
        private string siteUnitField;
        
        private string unitField;
        
        private string siteCityField;
        
        private string siteStateField;
        
        private string siteZipField;
        
        private string siteZip4Field;
        
        private string aPNField;
        
        private string proximityField;
        
        private string recordingDateField;
        
        private string salePriceField;
        
        private string priceCodeField;
        
        private string pricePerSQFTField;
        
        private string assessmentValueField;
        
        private string yearBuiltField;
        
        private string totalRoomsField;
        
        private string bedroomsField;
        
        private string bathsField;
        
        private string buildingAreaField;
        
        private string lotSizeField;
        
        private string lotCodeField;
        
        private string lotNumberField;
        
        private string poolField;
        
        private string blockField;
        
        private string districtField;
        
        private string landLotField;
        
        private string mapRefField;
        
        private string phaseNumberField;
        
        private string sectionField;
        
        private string secTwpRngMerField;
        
        private string tractNumberField;
        
        private string cityMuniTwpField;
        
        private string subdivisionNameField;
        
        private string legalBriefDescriptionField;
        
        private string useCodeDescriptionField;
        
        private string documentTypeField;
        
        private string documentNumberField;
        
        private string lenderNameField;
        
        private string loan1AmountField;
        
        private string buyer1FNameField;
        
        private string buyer1LNameField;
        
        private string buyer2FNameField;
        
        private string buyer2LNameField;
        
        private string seller1FNameField;
        
        private string seller1LNameField;
        
        private string seller2FNameField;
        
        private string seller2LNameField;
        
        private string latitudeField;
        
        private string longitudeField;
        
        private PriorSale[] priorSalesField;
        
        public string SiteAddress {
            get {
                return this.siteAddressField;
            }
            set {
                this.siteAddressField = value;
            }
        }
        
        public string SiteUnitType {
            get {
                return this.siteUnitTypeField;
            }
            set {
                this.siteUnitTypeField = value;
            }
        }
        
        public string SiteUnit {
            get {
                return this.siteUnitField;
            }
            set {
                this.siteUnitField = value;
            }
        }
        
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        public string SiteCity {
            get {
                return this.siteCityField;
            }
            set {
                this.siteCityField = value;
            }
        }
        
        public string SiteState {
            get {
                return this.siteStateField;
            }
            set {
                this.siteStateField = value;
            }
        }
        
        public string SiteZip {
            get {
                return this.siteZipField;
            }
            set {
                this.siteZipField = value;
            }
        }
        
        public string SiteZip4 {
            get {
                return this.siteZip4Field;
            }
            set {
                this.siteZip4Field = value;
            }
        }
        
        public string APN {
            get {
                return this.aPNField;
            }
            set {
                this.aPNField = value;
            }
        }
        
        public string Proximity {
            get {
                return this.proximityField;
            }
            set {
                this.proximityField = value;
            }
        }
        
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
        
        public string PriceCode {
            get {
                return this.priceCodeField;
            }
            set {
                this.priceCodeField = value;
            }
        }
        
        public string PricePerSQFT {
            get {
                return this.pricePerSQFTField;
            }
            set {
                this.pricePerSQFTField = value;
            }
        }
        
        public string AssessmentValue {
            get {
                return this.assessmentValueField;
            }
            set {
                this.assessmentValueField = value;
            }
        }
        
        public string YearBuilt {
            get {
                return this.yearBuiltField;
            }
            set {
                this.yearBuiltField = value;
            }
        }
        
        public string TotalRooms {
            get {
                return this.totalRoomsField;
            }
            set {
                this.totalRoomsField = value;
            }
        }
        
        public string Bedrooms {
            get {
                return this.bedroomsField;
            }
            set {
                this.bedroomsField = value;
            }
        }
        
        public string Baths {
            get {
                return this.bathsField;
            }
            set {
                this.bathsField = value;
            }
        }
        
        public string BuildingArea {
            get {
                return this.buildingAreaField;
            }
            set {
                this.buildingAreaField = value;
            }
        }
        
        public string LotSize {
            get {
                return this.lotSizeField;
            }
            set {
                this.lotSizeField = value;
            }
        }
        
        public string LotCode {
            get {
                return this.lotCodeField;
            }
            set {
                this.lotCodeField = value;
            }
        }
        
        public string LotNumber {
            get {
                return this.lotNumberField;
            }
            set {
                this.lotNumberField = value;
            }
        }
        
        public string Pool {
            get {
                return this.poolField;
            }
            set {
                this.poolField = value;
            }
        }
        
        public string Block {
            get {
                return this.blockField;
            }
            set {
                this.blockField = value;
            }
        }
        
        public string District {
            get {
                return this.districtField;
            }
            set {
                this.districtField = value;
            }
        }
        
        public string LandLot {
            get {
                return this.landLotField;
            }
            set {
                this.landLotField = value;
            }
        }
        
        public string MapRef {
            get {
                return this.mapRefField;
            }
            set {
                this.mapRefField = value;
            }
        }
        
        public string PhaseNumber {
            get {
                return this.phaseNumberField;
            }
            set {
                this.phaseNumberField = value;
            }
        }
        
        public string Section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
        
        public string SecTwpRngMer {
            get {
                return this.secTwpRngMerField;
            }
            set {
                this.secTwpRngMerField = value;
            }
        }
        
        public string TractNumber {
            get {
                return this.tractNumberField;
            }
            set {
                this.tractNumberField = value;
            }
        }
        
        public string CityMuniTwp {
            get {
                return this.cityMuniTwpField;
            }
            set {
                this.cityMuniTwpField = value;
            }
        }
        
        public string SubdivisionName {
            get {
                return this.subdivisionNameField;
            }
            set {
                this.subdivisionNameField = value;
            }
        }
        
        public string LegalBriefDescription {
            get {
                return this.legalBriefDescriptionField;
            }
            set {
                this.legalBriefDescriptionField = value;
            }
        }
        
        public string UseCodeDescription {
            get {
                return this.useCodeDescriptionField;
            }
            set {
                this.useCodeDescriptionField = value;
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
        
        public string DocumentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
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
        
        public string Loan1Amount {
            get {
                return this.loan1AmountField;
            }
            set {
                this.loan1AmountField = value;
            }
        }
        
        public string Buyer1FName {
            get {
                return this.buyer1FNameField;
            }
            set {
                this.buyer1FNameField = value;
            }
        }
        
        public string Buyer1LName {
            get {
                return this.buyer1LNameField;
            }
            set {
                this.buyer1LNameField = value;
            }
        }
        
        public string Buyer2FName {
            get {
                return this.buyer2FNameField;
            }
            set {
                this.buyer2FNameField = value;
            }
        }
        
        public string Buyer2LName {
            get {
                return this.buyer2LNameField;
            }
            set {
                this.buyer2LNameField = value;
            }
        }
        
        public string Seller1FName {
            get {
                return this.seller1FNameField;
            }
            set {
                this.seller1FNameField = value;
            }
        }
        
        public string Seller1LName {
            get {
                return this.seller1LNameField;
            }
            set {
                this.seller1LNameField = value;
            }
        }
        
        public string Seller2FName {
            get {
                return this.seller2FNameField;
            }
            set {
                this.seller2FNameField = value;
            }
        }
        
        public string Seller2LName {
            get {
                return this.seller2LNameField;
            }
            set {
                this.seller2LNameField = value;
            }
        }
        
        public string Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        public string Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        public PriorSale[] PriorSales {
            get {
                return this.priorSalesField;
            }
            set {
                this.priorSalesField = value;
            }
        }
    }
}
