namespace Branevik.TraOleNet
{
    /// <summary>
    /// Reads and writes the subject's address and reads the comparables' addresses of a report,
    /// where its map file places them.
    /// </summary>
    public class TraAddress
    {
        public readonly TraToolkit Toolkit;
        private string mapReport;
        private MapFileManager map;

        public TraAddress(TraToolkit toolkit)
        {
            Toolkit = toolkit;
        }

        public TraAddress(TraOleWrapper wrap, TraConfig config) : this(new TraToolkit(wrap, config))
        {
        }

        /// <summary>
        /// The map file of the report's type, read once for each report asked about in turn.
        /// </summary>
        private MapFileManager GetMap(string report)
        {
            if (map == null || mapReport != report)
            {
                map = new MapFileManager(Toolkit.Config, Toolkit.GetReportType(report));
                mapReport = report;
            }
            return map;
        }

        /// <summary>
        /// The part of the subject's address, empty when the report has none.
        /// </summary>
        public string GetSubjectInfo(string report, TraAddressPart part)
        {
            MapFile.Form subject = GetMap(report).Map.Subject;
            int cell = MapFileManager.GetCellNumber(subject, part.ToString());
            return (cell < 0 ? null : Toolkit.GetCell(report, subject.Name, cell)) ?? string.Empty;
        }

        public void SetSubjectInfo(string report, TraAddressPart part, string value)
        {
            MapFile.Form subject = GetMap(report).Map.Subject;
            int cell = MapFileManager.GetCellNumber(subject, part.ToString());
            if (cell >= 0)
                Toolkit.SetCell(report, subject.Name, cell, value);
        }

        /// <summary>
        /// Whether the report has the form that holds comparable n of that kind.
        /// </summary>
        public bool HasCompForm(string report, TraComparableType type, int n)
        {
            MapFile.CompGrid grid = GetMap(report).GetGrid(type);
            return grid != null && Toolkit.HasForm(report, TraCompManager.GetCompForm(grid, n));
        }

        /// <summary>
        /// Comparable n's first address line, or its second when line1 is false.
        /// </summary>
        public string GetCompAddress(string report, TraComparableType type, int n, bool line1)
        {
            string form;
            int cell;
            MapFile.CompGrid grid = GetMap(report).GetGrid(type);
            if (!TraCompManager.GetCompCell(grid, n, line1 ? CompDataItem.Address1 : CompDataItem.Address2, out form, out cell))
                return string.Empty;
            return Toolkit.GetCell(report, form, cell) ?? string.Empty;
        }
    }
}
