/*
 * Runs TraOleNet against a new TraStandIn for each test. The tests read the version, the active
 * report, the report type, mapped cells and subject and comparable data, then post into cells and
 * the comp grid, and finally check that TRA reads as not running. Each test opens its own
 * TraOleWrapper in a using block and builds a TraToolkit from it and a TraConfig. The
 * MapFileManager is then made from a report type, read from the report or given by name.
 */
using System.IO;
using Branevik.TraOleNet;
using Xunit;

namespace Branevik.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection are not run in parallel, so this class, UpdateTests and
    /// WizardTests never share TraStandIn state at the same time.
    /// </summary>
    [Collection("TRA")]
    public class TraOleNetTests : System.IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own TraStandIn,
        /// and Dispose releases it after that test.
        /// </summary>
        private readonly TraStandIn tra = new TraStandIn();

        public void Dispose()
        {
            tra.Dispose();
        }

        [Fact]
        public void ReadsTheOpenReportThroughOle()
        {
            TraConfig config = new TraConfig();
            using (TraOleWrapper wrap = new TraOleWrapper())
            {
                Assert.True(wrap.IsRunning());
                TraToolkit toolkit = new TraToolkit(wrap, config);
                Assert.Equal(7.2f, toolkit.GetTraVersionAsFloat());
                string report = toolkit.GetActiveReport();
                // The active report comes back as an absolute path, so it is compared with the
                // full path of tra.Report.
                Assert.Equal(Path.GetFullPath(tra.Report), report);
                string type = toolkit.GetReportType(report);
                MapFileManager map = new MapFileManager(config, type);
                // The addenda are expected in this order, with URAR before FLOOD.
                Assert.Equal(new[] { "URAR", "FLOOD" }, map.GetAddendumList());
                Assert.Equal("11/30/2026", toolkit.GetCellByMapFileId(map, report, type, "DateOfValue"));

                TraAddress address = new TraAddress(toolkit);
                Assert.Equal("62704-1523", address.GetSubjectInfo(report, TraAddressPart.Zip));
                // Sale comparable 6 has a form and 7 does not, and rental comparable 1 has none;
                // these checks pin down the boundary of the comp forms in the report.
                Assert.True(address.HasCompForm(report, TraComparableType.Sale, 6));
                Assert.False(address.HasCompForm(report, TraComparableType.Sale, 7));
                Assert.False(address.HasCompForm(report, TraComparableType.Rental, 1));
            }
        }

        [Fact]
        public void PostsIntoCellsAndTheCompGrid()
        {
            TraConfig config = new TraConfig();
            using (TraOleWrapper wrap = new TraOleWrapper())
            {
                TraToolkit toolkit = new TraToolkit(wrap, config);
                MapFileManager map = new MapFileManager(config, "URAR");
                // The map is built for URAR while the writes name the FLOOD form, so map-file ids
                // are resolved against a form that differs from the map's report type.
                toolkit.SetCellByMapFileId(map, tra.Report, "FLOOD", "Apn", "14-29");
                toolkit.SetCellByMapFileId(map, tra.Report, "FLOOD", "Zoning", "R1");
                Assert.Equal("14-29", toolkit.GetCell(tra.Report, "FLOOD", 1));
                // Apn can be read from FLOOD cell 1, but Zoning, written the same way, reads back
                // as null; the test expects both results.
                Assert.Null(toolkit.GetCellByMapFileId(map, tra.Report, "FLOOD", "Zoning"));

                TraCompManager grid = new TraCompManager(toolkit, map);
                // For the subject the comp index is 0; comparables are counted from 1.
                grid.SetData(tra.Report, TraAddressType.Subject, 0, CompDataItem.SalePrice, "189000");
                grid.SetData(tra.Report, TraAddressType.Comp, 2, CompDataItem.Address1, "1315 Pine Court");
                grid.SetData(tra.Report, TraAddressType.Comp, 4, CompDataItem.Address1, "1180 Oak Street");
                // The subject's sale price is expected in URAR cell 230.
                Assert.Equal("189000", toolkit.GetCell(tra.Report, "URAR", 230));
                // This TraAddress is built from the wrapper and the config instead of from the
                // toolkit, which covers its second constructor.
                TraAddress address = new TraAddress(wrap, config);
                Assert.Equal("1315 Pine Court", address.GetCompAddress(tra.Report, TraComparableType.Sale, 2, true));
                // The address of comparable 4 is expected on form XCOMP1 in cell 201, not on URAR,
                // unlike comparable 2, which reads back through GetCompAddress.
                Assert.Equal("1180 Oak Street", toolkit.GetCell(tra.Report, "XCOMP1", 201));

                address.SetSubjectInfo(tra.Report, TraAddressPart.City, "Riverton");
                Assert.Equal("Riverton", address.GetSubjectInfo(tra.Report, TraAddressPart.City));
            }
        }

        [Fact]
        public void ClosedTraIsNotRunning()
        {
            // tra.ini is rewritten before the wrapper is created; Running=0 is what makes
            // IsRunning return false.
            File.WriteAllText(Path.Combine(tra.Dir, "tra.ini"), "[General]\nRunning=0\n");
            using (TraOleWrapper wrap = new TraOleWrapper())
                Assert.False(wrap.IsRunning());
            // The application name still comes out as "TRA" while TRA is not running.
            Assert.Equal("TRA", new TraConfig().GetTraAppNameOrUseDefault());
        }
    }
}
