/*
 * Exposes the application's saved user settings as typed properties over the shared
 * Properties.Settings.Default instance. Every getter and setter goes straight to that instance, so
 * a change made through one TelneLorConfig is seen by any other code that reads those settings. A
 * change stays in memory until WriteData calls Save. ServiceUrl and DebugMode have no setter, so
 * this class can only read them. WriteData is the one place that persists, and it leaves the
 * Password value out of the file unless SavePassword is true.
 */
using System;

namespace Branevik.TelneLor
{
    /// <summary>
    /// Holds no state of its own; creating several instances is the same as sharing one.
    /// </summary>
    public class TelneLorConfig
    {
        #region Properties Connected to Local Settings

        /// <summary>
        /// ChangePasswordControl copies this value into its username box when it is built.
        /// </summary>
        public string UserId
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.UserId; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.UserId = value; }
        }

        /// <summary>
        /// ChangePasswordControl stores the SHA1 hash of the new password here, not the typed text.
        /// When SavePassword is false, WriteData keeps this value in memory but writes an empty
        /// string to disk.
        /// </summary>
        public string Password
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.Password; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.Password = value; }
        }

        /// <summary>
        /// Read by WriteData on every call. Changing it only affects how Password is written on the
        /// next Save.
        /// </summary>
        public bool SavePassword
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.SavePassword; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.SavePassword = value; }
        }

        /// <summary>
        /// Read-only here. ChangePasswordControl passes it to FisProxyClientConfig as the address
        /// of the password-change call.
        /// </summary>
        public string ServiceUrl
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.ServiceUrl; }
        }

        /// <summary>
        /// From here through PostDataSources, each flag is a separate boolean setting with the same
        /// name as its property. Setting one does not affect any other.
        /// </summary>
        public bool PostSiteAddress
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSiteAddress; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSiteAddress = value; }
        }

        public bool PostSiteCity
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSiteCity; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSiteCity = value; }
        }

        public bool PostSiteState
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSiteState; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSiteState = value; }
        }

        public bool PostSiteZip
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSiteZip; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSiteZip = value; }
        }

        public bool PostSitePlus4
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSitePlus4; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSitePlus4 = value; }
        }

        /// <summary>
        /// Each flag reads its current value on every access, so there is no cached copy to refresh
        /// after another part of the program changes a setting.
        /// </summary>
        public bool PostSubdivisionName
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSubdivisionName; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSubdivisionName = value; }
        }

        public bool PostOwnerName
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostOwnerName; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostOwnerName = value; }
        }

        public bool PostYearBuilt
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostYearBuilt; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostYearBuilt = value; }
        }

        public bool PostActualAge
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostActualAge; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostActualAge = value; }
        }

        public bool PostSalePrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostSalePrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostSalePrice = value; }
        }

        /// <summary>
        /// Like the other flags, this setter takes effect in memory at once and is written to disk
        /// only by WriteData.
        /// </summary>
        public bool PostRecordingDate
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostRecordingDate; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostRecordingDate = value; }
        }

        public bool PostTaxAmount
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostTaxAmount; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostTaxAmount = value; }
        }

        public bool PostLegalBriefDescription
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostLegalBriefDescription; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostLegalBriefDescription = value; }
        }

        public bool PostApn
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostApn; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostApn = value; }
        }

        public bool PostLotSize
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostLotSize; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostLotSize = value; }
        }

        /// <summary>
        /// These are plain booleans, so any combination of true and false can be stored. No rule
        /// here ties one flag to another.
        /// </summary>
        public bool PostFips
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostFips; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostFips = value; }
        }

        public bool PostCensusTract
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCensusTract; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCensusTract = value; }
        }

        public bool PostGarageNumCars
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostGarageNumCars; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostGarageNumCars = value; }
        }

        public bool PostBaths
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostBaths; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostBaths = value; }
        }

        public bool PostBedrooms
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostBedrooms; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostBedrooms = value; }
        }

        public bool PostTotalRooms
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostTotalRooms; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostTotalRooms = value; }
        }

        public bool PostBuildingArea
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostBuildingArea; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostBuildingArea = value; }
        }

        public bool PostMapRef
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostMapRef; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostMapRef = value; }
        }

        public bool PostPoolYesNo
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostPoolYesNo; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostPoolYesNo = value; }
        }

        public bool PostZoning
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostZoning; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostZoning = value; }
        }

        public bool PostAssessedLandValue
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostAssessedLandValue; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostAssessedLandValue = value; }
        }

        public bool PostAssessedImprovements
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostAssessedImprovements; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostAssessedImprovements = value; }
        }

        public bool PostDataSources
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostDataSources; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostDataSources = value; }
        }

        /// <summary>
        /// From here through PostCompPriorSaleDataSource the flags use the PostComp prefix. They
        /// are separate settings from the PostSite and other flags above, even where the names end
        /// the same way, such as PostCompSalePrice and PostSalePrice.
        /// </summary>
        public bool PostCompAddress1
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompAddress1; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompAddress1 = value; }
        }

        public bool PostCompCity
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompCity; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompCity = value; }
        }

        public bool PostCompState
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompState; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompState = value; }
        }

        public bool PostCompZip
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompZip; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompZip = value; }
        }

        public bool PostCompPlus4
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompPlus4; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompPlus4 = value; }
        }

        public bool PostCompApn
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompApn; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompApn = value; }
        }

        /// <summary>
        /// Each PostComp flag is stored under its own key and changes only that key.
        /// </summary>
        public bool PostCompDateOfSale
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompDateOfSale; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompDateOfSale = value; }
        }

        public bool PostCompActualAge
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompActualAge; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompActualAge = value; }
        }

        public bool PostCompBathCount
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompBathCount; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompBathCount = value; }
        }

        public bool PostCompBedroomCount
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompBedroomCount; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompBedroomCount = value; }
        }

        public bool PostCompGla
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompGla; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompGla = value; }
        }

        /// <summary>
        /// Same pattern as the other PostComp flags: a getter and setter that forward to the
        /// setting of the same name.
        /// </summary>
        public bool PostCompProximity
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompProximity; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompProximity = value; }
        }

        public bool PostCompSalePrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompSalePrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompSalePrice = value; }
        }

        public bool PostCompTotalRoomCount
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompTotalRoomCount; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompTotalRoomCount = value; }
        }

        public bool PostCompVerificationSources
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompVerificationSources; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompVerificationSources = value; }
        }

        public bool PostCompDataSources
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompDataSources; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompDataSources = value; }
        }

        /// <summary>
        /// The three PostCompPriorSale flags are independent booleans; none is derived from
        /// another.
        /// </summary>
        public bool PostCompPriorSalePrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSalePrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSalePrice = value; }
        }

        public bool PostCompPriorSaleRecordingDate
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSaleRecordingDate; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSaleRecordingDate = value; }
        }

        public bool PostCompPriorSaleDataSource
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSaleDataSource; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.PostCompPriorSaleDataSource = value; }
        }

        /// <summary>
        /// These three Option flags name different destinations for the same source. They are
        /// independent booleans, so nothing here stops more than one of them from being true at
        /// once.
        /// </summary>
        public bool OptionPostSalePriceToSalePrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToSalePrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToSalePrice = value; }
        }

        public bool OptionPostSalePriceToContractPrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToContractPrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToContractPrice = value; }
        }

        public bool OptionPostSalePriceToPriorSalePrice
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToPriorSalePrice; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSalePriceToPriorSalePrice = value; }
        }

        /// <summary>
        /// The two OptionPostRecordingDate flags are likewise stored separately, and both may be
        /// true or both false.
        /// </summary>
        public bool OptionPostRecordingDateToContractDate
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostRecordingDateToContractDate; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostRecordingDateToContractDate = value; }
        }

        public bool OptionPostRecordingDateToPriorSaleRecordingDate
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostRecordingDateToPriorSaleRecordingDate; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostRecordingDateToPriorSaleRecordingDate = value; }
        }

        /// <summary>
        /// Stored and persisted like the Option flags above it.
        /// </summary>
        public bool OptionPostSubjectDataSource
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSubjectDataSource; }
            set { global::Branevik.TelneLor.Properties.Settings.Default.OptionPostSubjectDataSource = value; }
        }

        /// <summary>
        /// Read-only here, like ServiceUrl; no code in this class changes it.
        /// </summary>
        public bool DebugMode
        {
            get { return global::Branevik.TelneLor.Properties.Settings.Default.DebugMode; }
        }

        #endregion

        #region General Methods

        /// <summary>
        /// Persists every setting at once through Save. When SavePassword is false, the Password
        /// setting is emptied only for the length of the Save call and then put back. The file then
        /// holds an empty password while the running program keeps the hash.
        /// </summary>
        public void WriteData()
        {
            if (SavePassword == false)
            {
                // The value is held in a local so the in-memory password can be restored after
                // saving.
                string passwordTemp = Password;
                Password = String.Empty;

                // Save writes the current values of all settings, including the Post and Option
                // flags changed since the last save.
                global::Branevik.TelneLor.Properties.Settings.Default.Save();

                // This restores the in-memory password, so callers later in the same session still
                // see the hash.
                Password = passwordTemp;
            }
            else
            {
                // When SavePassword is true, Password is written as it stands, which after a
                // password change is the hash stored by ChangePasswordControl.
                global::Branevik.TelneLor.Properties.Settings.Default.Save();
            }
        }

        #endregion
    }
}
