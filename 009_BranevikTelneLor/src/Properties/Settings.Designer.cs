namespace Branevik.TelneLor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        public Settings() {
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserId {
            get {
                return ((string)(this["UserId"]));
            }
            set {
                this["UserId"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Password {
            get {
                return ((string)(this["Password"]));
            }
            set {
                this["Password"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SavePassword {
            get {
                return ((bool)(this["SavePassword"]));
            }
            set {
                this["SavePassword"] = value;
            }
        }        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8731/Service.asmx")]
        public string ServiceUrl {
            get {
                return ((string)(this["ServiceUrl"]));
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSiteAddress {
            get {
                return ((bool)(this["PostSiteAddress"]));
            }
            set {
                this["PostSiteAddress"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSiteCity {
            get {
                return ((bool)(this["PostSiteCity"]));
            }
            set {
                this["PostSiteCity"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSiteState {
            get {
                return ((bool)(this["PostSiteState"]));
            }
            set {
                this["PostSiteState"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSiteZip {
            get {
                return ((bool)(this["PostSiteZip"]));
            }
            set {
                this["PostSiteZip"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSitePlus4 {
            get {
                return ((bool)(this["PostSitePlus4"]));
            }
            set {
                this["PostSitePlus4"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSubdivisionName {
            get {
                return ((bool)(this["PostSubdivisionName"]));
            }
            set {
                this["PostSubdivisionName"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostOwnerName {
            get {
                return ((bool)(this["PostOwnerName"]));
            }
            set {
                this["PostOwnerName"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostYearBuilt {
            get {
                return ((bool)(this["PostYearBuilt"]));
            }
            set {
                this["PostYearBuilt"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostActualAge {
            get {
                return ((bool)(this["PostActualAge"]));
            }
            set {
                this["PostActualAge"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostSalePrice {
            get {
                return ((bool)(this["PostSalePrice"]));
            }
            set {
                this["PostSalePrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostRecordingDate {
            get {
                return ((bool)(this["PostRecordingDate"]));
            }
            set {
                this["PostRecordingDate"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostTaxAmount {
            get {
                return ((bool)(this["PostTaxAmount"]));
            }
            set {
                this["PostTaxAmount"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostLegalBriefDescription {
            get {
                return ((bool)(this["PostLegalBriefDescription"]));
            }
            set {
                this["PostLegalBriefDescription"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostApn {
            get {
                return ((bool)(this["PostApn"]));
            }
            set {
                this["PostApn"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostLotSize {
            get {
                return ((bool)(this["PostLotSize"]));
            }
            set {
                this["PostLotSize"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostFips {
            get {
                return ((bool)(this["PostFips"]));
            }
            set {
                this["PostFips"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCensusTract {
            get {
                return ((bool)(this["PostCensusTract"]));
            }
            set {
                this["PostCensusTract"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostGarageNumCars {
            get {
                return ((bool)(this["PostGarageNumCars"]));
            }
            set {
                this["PostGarageNumCars"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostBaths {
            get {
                return ((bool)(this["PostBaths"]));
            }
            set {
                this["PostBaths"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostBedrooms {
            get {
                return ((bool)(this["PostBedrooms"]));
            }
            set {
                this["PostBedrooms"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostTotalRooms {
            get {
                return ((bool)(this["PostTotalRooms"]));
            }
            set {
                this["PostTotalRooms"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostBuildingArea {
            get {
                return ((bool)(this["PostBuildingArea"]));
            }
            set {
                this["PostBuildingArea"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostMapRef {
            get {
                return ((bool)(this["PostMapRef"]));
            }
            set {
                this["PostMapRef"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostPoolYesNo {
            get {
                return ((bool)(this["PostPoolYesNo"]));
            }
            set {
                this["PostPoolYesNo"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostZoning {
            get {
                return ((bool)(this["PostZoning"]));
            }
            set {
                this["PostZoning"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostAssessedLandValue {
            get {
                return ((bool)(this["PostAssessedLandValue"]));
            }
            set {
                this["PostAssessedLandValue"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostAssessedImprovements {
            get {
                return ((bool)(this["PostAssessedImprovements"]));
            }
            set {
                this["PostAssessedImprovements"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostDataSources {
            get {
                return ((bool)(this["PostDataSources"]));
            }
            set {
                this["PostDataSources"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompAddress1 {
            get {
                return ((bool)(this["PostCompAddress1"]));
            }
            set {
                this["PostCompAddress1"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompCity {
            get {
                return ((bool)(this["PostCompCity"]));
            }
            set {
                this["PostCompCity"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompState {
            get {
                return ((bool)(this["PostCompState"]));
            }
            set {
                this["PostCompState"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompZip {
            get {
                return ((bool)(this["PostCompZip"]));
            }
            set {
                this["PostCompZip"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompPlus4 {
            get {
                return ((bool)(this["PostCompPlus4"]));
            }
            set {
                this["PostCompPlus4"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompApn {
            get {
                return ((bool)(this["PostCompApn"]));
            }
            set {
                this["PostCompApn"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompDateOfSale {
            get {
                return ((bool)(this["PostCompDateOfSale"]));
            }
            set {
                this["PostCompDateOfSale"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompActualAge {
            get {
                return ((bool)(this["PostCompActualAge"]));
            }
            set {
                this["PostCompActualAge"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompBathCount {
            get {
                return ((bool)(this["PostCompBathCount"]));
            }
            set {
                this["PostCompBathCount"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompBedroomCount {
            get {
                return ((bool)(this["PostCompBedroomCount"]));
            }
            set {
                this["PostCompBedroomCount"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompGla {
            get {
                return ((bool)(this["PostCompGla"]));
            }
            set {
                this["PostCompGla"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompProximity {
            get {
                return ((bool)(this["PostCompProximity"]));
            }
            set {
                this["PostCompProximity"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompSalePrice {
            get {
                return ((bool)(this["PostCompSalePrice"]));
            }
            set {
                this["PostCompSalePrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompTotalRoomCount {
            get {
                return ((bool)(this["PostCompTotalRoomCount"]));
            }
            set {
                this["PostCompTotalRoomCount"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompVerificationSources {
            get {
                return ((bool)(this["PostCompVerificationSources"]));
            }
            set {
                this["PostCompVerificationSources"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompDataSources {
            get {
                return ((bool)(this["PostCompDataSources"]));
            }
            set {
                this["PostCompDataSources"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompPriorSalePrice {
            get {
                return ((bool)(this["PostCompPriorSalePrice"]));
            }
            set {
                this["PostCompPriorSalePrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompPriorSaleRecordingDate {
            get {
                return ((bool)(this["PostCompPriorSaleRecordingDate"]));
            }
            set {
                this["PostCompPriorSaleRecordingDate"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PostCompPriorSaleDataSource {
            get {
                return ((bool)(this["PostCompPriorSaleDataSource"]));
            }
            set {
                this["PostCompPriorSaleDataSource"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptionPostSalePriceToSalePrice {
            get {
                return ((bool)(this["OptionPostSalePriceToSalePrice"]));
            }
            set {
                this["OptionPostSalePriceToSalePrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptionPostSalePriceToContractPrice {
            get {
                return ((bool)(this["OptionPostSalePriceToContractPrice"]));
            }
            set {
                this["OptionPostSalePriceToContractPrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OptionPostSalePriceToPriorSalePrice {
            get {
                return ((bool)(this["OptionPostSalePriceToPriorSalePrice"]));
            }
            set {
                this["OptionPostSalePriceToPriorSalePrice"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptionPostRecordingDateToContractDate {
            get {
                return ((bool)(this["OptionPostRecordingDateToContractDate"]));
            }
            set {
                this["OptionPostRecordingDateToContractDate"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OptionPostRecordingDateToPriorSaleRecordingDate {
            get {
                return ((bool)(this["OptionPostRecordingDateToPriorSaleRecordingDate"]));
            }
            set {
                this["OptionPostRecordingDateToPriorSaleRecordingDate"] = value;
            }
        }        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OptionPostSubjectDataSource {
            get {
                return ((bool)(this["OptionPostSubjectDataSource"]));
            }
            set {
                this["OptionPostSubjectDataSource"] = value;
            }
        }        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DebugMode {
            get {
                return ((bool)(this["DebugMode"]));
            }
        }
    }
}
