namespace Branevik.TraOleNet
{
    /// <summary>
    /// Writes the rows of a report's sales comparable grid. Column 0 is the subject's, column n
    /// comparable n's; the grid's form holds CompsPerForm comparables and ExtraForm1, ExtraForm2, ...
    /// hold the next ones, in the same cells.
    /// </summary>
    public class TraCompManager
    {
        private readonly TraToolkit toolkit;
        private readonly MapFileManager mapManager;

        public TraCompManager(TraToolkit toolkit, MapFileManager mapManager)
        {
            this.toolkit = toolkit;
            this.mapManager = mapManager;
        }

        /// <summary>
        /// The form and cell of the item in column n of the grid; false when the grid has no such row.
        /// </summary>
        public static bool GetCompCell(MapFile.CompGrid grid, int n, CompDataItem item, out string form, out int cell)
        {
            MapFile.Row row = grid == null ? null : System.Array.Find(grid.Rows, r => r.Item == item);
            form = null;
            cell = -1;
            if (row == null)
                return false;
            form = GetCompForm(grid, n);
            cell = row.Cell + (n == 0 ? 0 : (n - 1) % grid.CompsPerForm + 1);
            return true;
        }

        public static string GetCompForm(MapFile.CompGrid grid, int n)
        {
            return n <= grid.CompsPerForm ? grid.Form : grid.ExtraForm + ((n - 1) / grid.CompsPerForm);
        }

        /// <summary>
        /// Writes the item of the subject (index ignored) or of sales comparable index.
        /// A row the map file lacks is passed over.
        /// </summary>
        public void SetData(string report, TraAddressType type, int index, CompDataItem item, string data)
        {
            string form;
            int cell;
            int column = type == TraAddressType.Subject ? 0 : index;
            if (GetCompCell(mapManager.GetGrid(TraComparableType.Sale), column, item, out form, out cell))
                toolkit.SetCell(report, form, cell, data);
        }
    }
}
