namespace Branevik.FisProxyClient.FisService {
    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BradfordTechnologies.SiteXData.com/BradfordTechnologies/")]
    public class AssessmentInfo {
        
        private string siteAddressField;
        
        private string siteUnitTypeField;
        
        private string siteUnitField;
        
        private string siteCityField;
        
        private string siteStateField;
        
        private string siteZipField;
        
        private string siteZip4Field;
        
        private string aPNField;
        
        private string censusTractField;
        
        private string useCodeDescriptionField;
        
        private string zoningField;
        
        private string ownerNameField;
        
        private string ownerMailUnitTypeField;
        
        private string ownerMailUnitField;
        
        private string ownerMailAddressField;
        
        private string ownerMailCityField;
        
        private string ownerMailStateField;
        
        private string ownerMailZipField;
        
        private string ownerMailZip4Field;
        
        private string assessedLandValueField;
        
        private string assessedImprovementField;
        
        private string totalAssessedValueField;
        
        private string marketLandValueField;
        
        private string marketImprovementValueField;
        
        private string totalMarketValueField;
        
        private string taxRateCodeAreaField;
        
        private string taxAmountField;
        
        private string taxDelinquentYearField;
        
        private string homeOwnerExemptionField;
        
        private string lotNumberField;
        
        private string landLotField;
        
        private string blockField;
        
        private string sectionField;
        
        private string districtField;
        
        private string unitField;
        
        private string cityMuniTwpField;
        
        private string subdivisionNameField;
        
        private string phaseNumberField;
        
        private string tractNumberField;
        
        private string secTwpRngMerField;
        
        private string legalBriefDescriptionField;
        
        private string mapRefField;
        
        private string lotSizeField;
        
        private string lotSizeUnitsField;
        
        private string buildingAreaField;
        
        private string yearBuiltField;
        
        private string numBuildingsField;
        
        private string numUnitsField;
        
        private string bedroomsField;
        
        private string bathsField;
        
        private string totalRoomsField;
        
        private string garageTypeField;
        
        private string garageNumCarsField;
        
        private string poolField;
        
        private string firePlaceField;
        
        private string improvedPercentageField;
        
        private string taxStatusField;
        
        private string housingTractField;
        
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
        
        public string CensusTract {
            get {
                return this.censusTractField;
            }
            set {
                this.censusTractField = value;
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
        
        public string Zoning {
            get {
                return this.zoningField;
            }
            set {
                this.zoningField = value;
            }
        }
        
        public string OwnerName {
            get {
                return this.ownerNameField;
            }
            set {
                this.ownerNameField = value;
            }
        }
        
        public string OwnerMailUnitType {
            get {
                return this.ownerMailUnitTypeField;
            }
            set {
                this.ownerMailUnitTypeField = value;
            }
        }
        
        public string OwnerMailUnit {
            get {
                return this.ownerMailUnitField;
            }
            set {
                this.ownerMailUnitField = value;
            }
        }
        
        public string OwnerMailAddress {
            get {
                return this.ownerMailAddressField;
            }
            set {
                this.ownerMailAddressField = value;
            }
        }
        
        public string OwnerMailCity {
            get {
                return this.ownerMailCityField;
            }
            set {
                this.ownerMailCityField = value;
            }
        }
        
        public string OwnerMailState {
            get {
                return this.ownerMailStateField;
            }
            set {
                this.ownerMailStateField = value;
            }
        }
        
        public string OwnerMailZip {
            get {
                return this.ownerMailZipField;
            }
            set {
                this.ownerMailZipField = value;
            }
        }
        
        public string OwnerMailZip4 {
            get {
                return this.ownerMailZip4Field;
            }
            set {
                this.ownerMailZip4Field = value;
            }
        }
        
        public string AssessedLandValue {
            get {
                return this.assessedLandValueField;
            }
            set {
                this.assessedLandValueField = value;
            }
        }
        
        public string AssessedImprovement {
            get {
                return this.assessedImprovementField;
            }
            set {
                this.assessedImprovementField = value;
            }
        }
        
        public string TotalAssessedValue {
            get {
                return this.totalAssessedValueField;
            }
            set {
                this.totalAssessedValueField = value;
            }
        }
        
        public string MarketLandValue {
            get {
                return this.marketLandValueField;
            }
            set {
                this.marketLandValueField = value;
            }
        }
        
        public string MarketImprovementValue {
            get {
                return this.marketImprovementValueField;
            }
            set {
                this.marketImprovementValueField = value;
            }
        }
        
        public string TotalMarketValue {
            get {
                return this.totalMarketValueField;
            }
            set {
                this.totalMarketValueField = value;
            }
        }
        
        public string TaxRateCodeArea {
            get {
                return this.taxRateCodeAreaField;
            }
            set {
                this.taxRateCodeAreaField = value;
            }
        }
        
        public string TaxAmount {
            get {
                return this.taxAmountField;
            }
            set {
                this.taxAmountField = value;
            }
        }
        
        public string TaxDelinquentYear {
            get {
                return this.taxDelinquentYearField;
            }
            set {
                this.taxDelinquentYearField = value;
            }
        }
        
        public string HomeOwnerExemption {
            get {
                return this.homeOwnerExemptionField;
            }
            set {
                this.homeOwnerExemptionField = value;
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
        
        public string LandLot {
            get {
                return this.landLotField;
            }
            set {
                this.landLotField = value;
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
        
        public string Section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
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
        
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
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
        
        public string PhaseNumber {
            get {
                return this.phaseNumberField;
            }
            set {
                this.phaseNumberField = value;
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
        
        public string SecTwpRngMer {
            get {
                return this.secTwpRngMerField;
            }
            set {
                this.secTwpRngMerField = value;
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
        
        public string MapRef {
            get {
                return this.mapRefField;
            }
            set {
                this.mapRefField = value;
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
        
        public string LotSizeUnits {
            get {
                return this.lotSizeUnitsField;
            }
            set {
                this.lotSizeUnitsField = value;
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
        
        public string YearBuilt {
            get {
                return this.yearBuiltField;
            }
            set {
                this.yearBuiltField = value;
            }
        }
        
        public string NumBuildings {
            get {
                return this.numBuildingsField;
            }
            set {
                this.numBuildingsField = value;
            }
        }
        
        public string NumUnits {
            get {
                return this.numUnitsField;
            }
            set {
                this.numUnitsField = value;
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
        
        public string TotalRooms {
            get {
                return this.totalRoomsField;
            }
            set {
                this.totalRoomsField = value;
            }
        }
        
        public string GarageType {
            get {
                return this.garageTypeField;
            }
            set {
                this.garageTypeField = value;
            }
        }
        
        public string GarageNumCars {
            get {
                return this.garageNumCarsField;
            }
            set {
                this.garageNumCarsField = value;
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
        
        public string FirePlace {
            get {
                return this.firePlaceField;
            }
            set {
                this.firePlaceField = value;
            }
        }
        
        public string ImprovedPercentage {
            get {
                return this.improvedPercentageField;
            }
            set {
                this.improvedPercentageField = value;
            }
        }
        
        public string TaxStatus {
            get {
                return this.taxStatusField;
            }
            set {
                this.taxStatusField = value;
            }
        }
        
        public string HousingTract {
            get {
                return this.housingTractField;
            }
            set {
                this.housingTractField = value;
            }
        }
    }
}
