/*
 * Holds a set of string settings, one per public field, and saves or loads them as XML through
 * XmlSerializer. SerializeToXml writes an instance to a file path. DeserializeFromXml reads one
 * back, but first checks that the file exists and that its root element fits the type, and raises
 * CellIdConfigException for either problem. The two methods share no state and can be called in
 * any order.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Branevik.TelneLor
{
    public class CellIdConfig
    {
        /// <summary>
        /// Each field is a public string, so XmlSerializer writes each one as an element named
        /// after the field; a field absent from the file stays null after loading.
        /// </summary>
        public string Apn;
        public string CensusTract;
        public string Zoning;
        public string OwnerName;
        public string TaxAmount;
        public string SubdivisionName;
        public string LegalBriefDescription;
        public string MapRef;
        public string YearBuilt;
        public string Bedrooms2;
        public string Baths2;
        public string TotalRooms3;
        public string GarageYesNo;
        public string GarageNumCars;
        public string PoolYesNo;
        public string FirePlaceYesNo;
        public string Additional1Heading;
        public string Additional2Heading;
        public string Additional3Heading;
        public string ContractPrice;
        public string ContractDate;
        public string DataSource;
        public string AssessedLandValue;
        public string AssessedImprovements;
        public string DateOfValue;

        public static void SerializeToXml(CellIdConfig cfg, string path)
        {
            // StreamWriter replaces any existing file at path, and the using block closes it even
            // if Serialize throws.
            using (StreamWriter sw = new StreamWriter(path))
            {
                // Uses the runtime type of cfg, so a derived instance is written with its own
                // members; a null cfg throws NullReferenceException here.
                XmlSerializer ser = new XmlSerializer(cfg.GetType());
                ser.Serialize(sw, cfg);
            }
        }

        public static CellIdConfig DeserializeFromXml(string path)
        {
            // A missing file is reported as CellIdConfigException, the same type used for a wrong
            // root element below.
            if (!File.Exists(path))
            {
                string t = string.Format("The cell ID configuration file does not exist at {0}.",
                    path);
                throw new CellIdConfigException(t);
            }

            XmlReader xr = null;

            try
            {
                xr = XmlReader.Create(path);
                XmlSerializer ds = new XmlSerializer(typeof(CellIdConfig));

                // CanDeserialize looks only at the root element; malformed content further in
                // still makes Deserialize throw InvalidOperationException.
                if (!ds.CanDeserialize(xr))
                {
                    string err = string.Format("The cell ID configuration at {0} has an error.", path);
                    throw new CellIdConfigException(err);
                }

                return (CellIdConfig)ds.Deserialize(xr);
            }
            finally
            {
                // Runs on return and on throw; the null check covers XmlReader.Create failing
                // before xr is assigned.
                if (xr != null)
                {
                    xr.Close();
                }
            }
        }
    }
    public class CellIdConfigException : ApplicationException
    {
        public CellIdConfigException()
            : base()
        {
        }

        public CellIdConfigException(string message)
            : base(message)
        {
        }
    }
}
