/*
 * Writes parsed FIS values into the active report through the toolkit. Each subject method trims
 * its value and sends it to form cells named by CellIdConfig, to the subject slot (index 0) of the
 * comparable grid through TraCompManager, or to address parts through TraAddress. Comparable
 * values go through PostCompHelper with a grid index. Every cell write is repeated for each
 * addendum in the list read once in the constructor. SetCellHelper and PostCompHelper skip blank
 * values, but the direct SetData calls in the subject methods pass blanks through.
 */
using System;
using System.Collections.Generic;
using Branevik.TraOleNet;
using Branevik.FisProxyClient.FisService;

namespace Branevik.TelneLor
{
    public class FisDataPoster
    {
        /// <summary>
        /// Report name passed to every toolkit, address and comp manager call.
        /// </summary>
        private readonly string activeReport;
        private readonly TraOleWrapper wrap;
        private readonly TraToolkit toolkit;
        private readonly MapFileManager mapManager;
        private readonly TraCompManager compManager;
        private readonly CellIdConfig cellConfig;
        private readonly TraAddress addresser;
        /// <summary>
        /// Filled once by the constructor; an empty list makes every cell write do nothing.
        /// </summary>
        private readonly List<String> addendaList;

        #region Subject Fields

        public void PostSiteAddress(string data)
        {
            data = data.Trim();
            addresser.SetSubjectInfo(activeReport, TraAddressPart.Street, data);
        }

        public void PostSiteCity(string data)
        {
            data = data.Trim();
            addresser.SetSubjectInfo(activeReport, TraAddressPart.City, data);
        }

        public void PostSiteState(string data)
        {
            data = data.Trim();
            addresser.SetSubjectInfo(activeReport, TraAddressPart.State, data);
        }

        public void PostSiteZip(string zip, string plus4, bool postPlus4)
        {
            zip = zip.Trim();
            plus4 = plus4.Trim();
            string data = zip;
            // The plus-4 is added only when the flag is set and it has exactly four characters.
            // "12345" with "6789" gives "12345-6789", while a three-character plus-4 posts the zip
            // alone.
            if (postPlus4 && plus4.Length == 4)
            {
                data += "-" + plus4;
            }

            addresser.SetSubjectInfo(activeReport, TraAddressPart.Zip, data);
        }

        public void PostApn(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.Apn, data);
        }

        public void PostBaths(string data)
        {
            data = data.Trim();
            // The form cell is skipped when the value is blank, but the grid value is written
            // either way.
            SetCellHelper(cellConfig.Baths2, data);
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.BathCount, data);
        }

        public void PostBedrooms(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.Bedrooms2, data);
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.BedroomCount, data);
        }

        public void PostBuildingArea(string data)
        {
            data = data.Trim();
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.Gla, data);
        }

        public void PostFipsAndCensusTract(string censusTract, string fips, bool postFips)
        {
            censusTract = censusTract.Trim();
            fips = fips.Trim();
            string data;
            // With fips "06037" and tract "5432" this gives "06037-5432". An empty fips falls back
            // to the tract alone even when postFips is set.
            if (postFips && fips.Length > 0)
            {
                data = fips + "-" + censusTract;
            }
            else
            {
                data = censusTract;
            }
            SetCellHelper(cellConfig.CensusTract, data);
        }

        public void PostFirePlaceYesNo(string data)
        {
            data = data.Trim();
            SetCheckBoxHelper(cellConfig.FirePlaceYesNo, data);
        }

        public void PostGarageNumCars(string data)
        {
            data = data.Trim();
            // A blank count leaves both garage cells unchanged.
            if (data.Length > 0)
            {
                // A count of "0" writes a single space, because SetCellHelper drops empty strings
                // and could not otherwise clear the yes/no cell.
                if (data.Equals("0"))
                {
                    //# no garage
                    SetCellHelper(cellConfig.GarageYesNo, " ");
                }
                else
                {
                    SetCellHelper(cellConfig.GarageYesNo, "X");
                }
                SetCellHelper(cellConfig.GarageNumCars, data);
            }
        }

        public void PostLegalBriefDescription(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.LegalBriefDescription, data);
        }

        public void PostMapRef(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.MapRef, data);
        }

        public void PostOwnerName(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.OwnerName, data);
        }

        public void PostPoolYesNo(string data)
        {
            data = data.Trim();
            int i;
            bool parsed = Int32.TryParse(data, out i);
            // Numeric counts map to "Yes" above zero and "No" otherwise, so "-1" gives "No".
            // Non-numeric text is passed on, and only a case-insensitive "yes" marks the box.
            if (parsed)
            {
                if (i > 0)
                {
                    data = "Yes";
                }
                else
                {
                    data = "No";
                }
            }
            SetCheckBoxHelper(cellConfig.PoolYesNo, data);
        }

        public void PostSubdivisionName(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.SubdivisionName, data);
        }

        public void PostTaxAmount(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.TaxAmount, data);
        }

        public void PostTotalRooms(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.TotalRooms3, data);
            // One room count fills both the total and the above-grade room items.
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.TotalRoomCount, data);
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.AboveGradeRoomCount, data);
        }

        public void PostYearBuilt(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.YearBuilt, data);
        }

        public void PostActualAge(string data)
        {
            data = data.Trim();
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.ActualAge, data);
        }

        public void PostZoning(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.Zoning, data);
        }

        public void PostLot(string data)
        {
            data = data.Trim();
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.LotSize, data);
        }

        public void PostSalePrice(string data, bool postSalePrice, bool postContractPrice, bool postPriorSalePrice, bool postDataSource)
        {
            data = data.Trim();
            // Each flag picks its target on its own, so one price can go to several places. The
            // data source stamp is written only along with the prior sale price, and only when the
            // price is not blank.
            if (postSalePrice)
            {
                compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.SalePrice, data);
            }

            if (postContractPrice)
            {
                SetCellHelper(cellConfig.ContractPrice, data);
            }

            if (postPriorSalePrice)
            {
                compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.PriorSalePrice, data);

                if (postDataSource && data.Length > 0)
                {
                    PostHistoryDataSource();
                }
            }
        }

        public void PostRecordingDate(string data, bool postContractDate, bool postPriorSaleDate, bool postDataSource)
        {
            data = data.Trim();
            // Follows the same pattern as PostSalePrice. When both are called, the history source
            // is stamped twice with the same values.
            if (postContractDate)
            {
                SetCellHelper(cellConfig.ContractDate, data);
            }

            if (postPriorSaleDate)
            {
                compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.PriorSaleRecordingDate, data);

                if (postDataSource && data.Length > 0)
                {
                    PostHistoryDataSource();
                }
            }
        }

        public void PostAssessedLandValue(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.AssessedLandValue, data);
        }

        public void PostAssessedImprovements(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.AssessedImprovements, data);
        }

        private void PostHistoryDataSource()
        {
            // Writes a fixed source name and today's date in the current culture's short format.
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.PriorSaleDataSource, "Fidelity");
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.PriorSaleEffectiveDate, DateTime.Now.ToShortDateString());
        }

        public void PostDataSource(string data)
        {
            data = data.Trim();
            SetCellHelper(cellConfig.DataSource, data);
            compManager.SetData(activeReport, TraAddressType.Subject, 0, CompDataItem.DataSource, data);
        }

        #endregion

        #region Comp Methods

        public void PostCompHelper(int index, CompDataItem item, string data)
        {
            // Blank values are skipped so existing comp data is kept, and index selects which
            // comparable column is written.
            if (data.Length > 0)
            {
                compManager.SetData(activeReport, TraAddressType.Comp, index, item, data);
            }
        }

        #endregion

        #region Support Methods

        private bool SetCheckBoxHelper(string cellId, string data)
        {
            string localData = data.Trim();
            string mark;
            // The comparison ignores case. Anything other than "yes" writes an empty mark, so
            // unlike SetCellHelper a checkbox is always written and an earlier X is cleared. The
            // return value says whether the box was marked.
            bool result = String.Compare(localData, "yes", true) == 0;
            if (result)
            {
                mark = "X";
            }
            else
            {
                mark = String.Empty;
            }
            SetCellInAddenda(cellId, mark);
            return result;
        }

        private void SetCellHelper(string cellId, string data)
        {
            // Blank values are skipped so they can't overwrite cells that are already filled.
            if (data.Length > 0)
            {
                SetCellInAddenda(cellId, data);
            }
        }

        private void SetCellInAddenda(string cellId, string data)
        {
            // The same cell id is written into every addendum on the list.
            foreach (string addendum in addendaList)
            {
                toolkit.SetCellByMapFileId(mapManager, activeReport, addendum, cellId, data);
            }
        }

        #endregion

        #region Constructors

        public FisDataPoster(TraOleWrapper wrap, string activeReport, MapFileManager mapManager, TraConfig traSettings, CellIdConfig cellConfig)
        {
            this.wrap = wrap;
            // The toolkit is built first because the comp manager and the address helper are both
            // built on it.
            this.toolkit = new TraToolkit(this.wrap, traSettings);
            this.activeReport = activeReport;
            this.mapManager = mapManager;
            this.compManager = new TraCompManager(this.toolkit, this.mapManager);
            this.cellConfig = cellConfig;
            this.addresser = new TraAddress(this.toolkit);
            this.addendaList = mapManager.GetAddendumList();
        }

        #endregion
    }
}
