using System;
using System.Globalization;

namespace Branevik.TraOleNet
{
    /// <summary>
    /// The calls this product makes of TRA, over its OLE wrapper.
    /// </summary>
    public class TraToolkit
    {
        public readonly TraOleWrapper Wrap;
        public readonly TraConfig Config;

        public TraToolkit(TraOleWrapper wrap, TraConfig config)
        {
            Wrap = wrap;
            Config = config;
        }

        /// <summary>
        /// TRA's version as major.minor, e.g. "7.1.3" gives 7.1.
        /// </summary>
        public float GetTraVersionAsFloat()
        {
            string[] parts = ((string)Wrap.Call("GetVersion")).Trim().Split('.');
            string version = parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0];
            return float.Parse(version, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The full path of the report open in TRA, or null when none is.
        /// </summary>
        public string GetActiveReport()
        {
            string report = (string)Wrap.Call("GetActiveReport");
            return string.IsNullOrEmpty(report) ? null : report;
        }

        public string GetReportType(string report)
        {
            return (string)Wrap.Call("GetReportType", report);
        }

        public bool HasForm(string report, string form)
        {
            return Array.IndexOf((string[])Wrap.Call("GetForms", report), form) >= 0;
        }

        public string GetCell(string report, string form, int cell)
        {
            return (string)Wrap.Call("GetCell", report, form, cell);
        }

        public void SetCell(string report, string form, int cell, string value)
        {
            Wrap.Call("SetCell", report, form, cell, value);
        }

        /// <summary>
        /// The text of the form's cell that the map file gives the id, or null when it gives none.
        /// </summary>
        public string GetCellByMapFileId(MapFileManager map, string report, string form, string id)
        {
            int cell = map.GetCellNumber(form, id);
            return cell < 0 ? null : GetCell(report, form, cell);
        }

        /// <summary>
        /// Writes the form's cell that the map file gives the id; an id the map file does not give
        /// for that form, or a form the report lacks, is passed over.
        /// </summary>
        public void SetCellByMapFileId(MapFileManager map, string report, string form, string id, string value)
        {
            int cell = map.GetCellNumber(form, id);
            if (cell >= 0 && HasForm(report, form))
                SetCell(report, form, cell, value);
        }

        public void RefreshCurrentForm()
        {
            Wrap.Call("RefreshCurrentForm");
        }
    }
}
