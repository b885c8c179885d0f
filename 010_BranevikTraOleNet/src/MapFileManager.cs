using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Branevik.TraOleNet
{
    /// <summary>
    /// The map file of one report type (MapFiles\&lt;type&gt;.xml): which cell of each form
    /// (addendum) holds each value, where the subject address is, and the comparable grid, whose
    /// rows give the subject column's cell and the comparable columns follow it.
    /// </summary>
    [XmlRoot("MapFile")]
    public class MapFile
    {
        public class Cell
        {
            [XmlAttribute] public string Id;
            [XmlAttribute] public int Number;
        }

        public class Form
        {
            [XmlAttribute] public string Name;
            [XmlElement("Cell")] public Cell[] Cells = new Cell[0];
        }

        public class Row
        {
            [XmlAttribute] public CompDataItem Item;
            [XmlAttribute] public int Cell;
        }

        public class CompGrid
        {
            [XmlAttribute] public TraComparableType Type;
            /// <summary>The form holding the subject and the first comparables.</summary>
            [XmlAttribute] public string Form;
            /// <summary>Further comparables are on ExtraForm1, ExtraForm2, ...</summary>
            [XmlAttribute] public string ExtraForm;
            [XmlAttribute] public int CompsPerForm;
            [XmlElement("Row")] public Row[] Rows = new Row[0];
        }

        [XmlElement("Form")] public Form[] Forms = new Form[0];
        public Form Subject;
        [XmlElement("Grid")] public CompGrid[] Grids = new CompGrid[0];
    }

    public class MapFileManager
    {
        public readonly string ReportType;
        public readonly MapFile Map;

        /// <summary>
        /// With no report type (no report open) the map is empty.
        /// </summary>
        public MapFileManager(TraConfig config, string reportType)
        {
            ReportType = reportType;
            if (reportType == null)
            {
                Map = new MapFile();
                return;
            }
            string path = Path.Combine(config.MapFileDirectory, reportType + ".xml");
            if (!File.Exists(path))
                throw new FileNotFoundException("There is no map file for the report type " + reportType + ".", path);
            using (FileStream stream = File.OpenRead(path))
                Map = (MapFile)new XmlSerializer(typeof(MapFile)).Deserialize(stream);
        }

        /// <summary>
        /// The forms the map file names, in its order.
        /// </summary>
        public List<string> GetAddendumList()
        {
            return new List<string>(Array.ConvertAll(Map.Forms, f => f.Name));
        }

        /// <summary>
        /// The cell of the form that holds the value with this id, or -1.
        /// </summary>
        public int GetCellNumber(string form, string id)
        {
            MapFile.Form found = Array.Find(Map.Forms, f => f.Name == form);
            return found == null ? -1 : GetCellNumber(found, id);
        }

        public static int GetCellNumber(MapFile.Form form, string id)
        {
            MapFile.Cell cell = Array.Find(form.Cells, c => c.Id == id);
            return cell == null ? -1 : cell.Number;
        }

        public MapFile.CompGrid GetGrid(TraComparableType type)
        {
            return Array.Find(Map.Grids, g => g.Type == type);
        }
    }
}
