using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Branevik.Gui
{
	/// <summary>
	/// Represents vendor configuration info with some convenience methods for creation, serialization/deserialization.
	/// </summary>
	public class VendorConfig
	{
		#region members
		/// <summary>
		/// product name
		/// </summary>
        public string ProductName;
		/// <summary>
		/// name to be appended to "Training Rep Tool v" string in titlebar of app
		/// </summary>
        public string TraProductName;
		/// <summary>
		/// company name
		/// </summary>
        public string CompanyName;
		/// <summary>
		/// company street
		/// </summary>
        public string CompanyStreet;
		/// <summary>
		/// company city
		/// </summary>
        public string CompanyCity;
		/// <summary>
		/// company state
		/// </summary>
        public string CompanyState;
		/// <summary>
		/// company zip code
		/// </summary>
        public string CompanyZip;
		/// <summary>
		/// company URL
		/// </summary>
        public string CompanyUrl;
		/// <summary>
		/// company sales phone number
		/// </summary>
        public string CompanySalesPhone;
		/// <summary>
		/// company tech phone number
		/// </summary>
        public string CompanyTechPhone;
		/// <summary>
		/// company fax number
		/// </summary>
        public string CompanyFaxNumber;
		/// <summary>
		/// company tech email
		/// </summary>
        public string CompanyTechEmail;
		/// <summary>
		/// company sales email
		/// </summary>
        public string CompanySalesEmail;
		/// <summary>
		/// update URL
		/// </summary>
        public string UpdateUrl;
	
		#endregion

	    /// <summary>
		/// Determines if any member of the object is null.
		/// </summary>
		/// <returns>True if the object is valid and no instance variables are null.</returns>
		public bool IsValid()
		{
			// A field whose element is missing from the XML stays null, so this reports an
			// incomplete file. DeserializeFromXml does not call it, so callers must.
			return ProductName != null && TraProductName != null && CompanyName != null && CompanyStreet != null &&
				CompanyCity != null && CompanyState != null && CompanyZip != null && CompanyUrl != null &&
				CompanySalesPhone != null && CompanyTechPhone != null && CompanyFaxNumber != null && 
				CompanyTechEmail != null && CompanySalesEmail != null && UpdateUrl != null;
		}	

		/// <summary>
		/// Serializes passed instance of VendorConfig to the passed path.
		/// </summary>
		/// <param name="cfg">instance of VendorConfig</param>
		/// <param name="path">full path to file</param>
		public static void SerializeToXml(VendorConfig cfg, string path)
		{
			// StreamWriter creates or overwrites the file at path. cfg must not be null, and its
			// runtime type decides the element names written.
			using (StreamWriter sw = new StreamWriter(path))
			{
				System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(cfg.GetType());
				ser.Serialize(sw, cfg);
			}
		}

		/// <summary>
		/// Deserializes file at passed path to instance of VendorConfig.
		/// </summary>
		/// <param name="path">full path to file</param>
		/// <returns>instance of VendorConfig</returns>
		public static VendorConfig DeserializeFromXml(string path)
		{
			string msg;
			// Checked first so that a missing file gives a VendorConfigException naming the path.
			// A null path also fails here.
			if(!File.Exists(path))
			{
				msg = String.Format("The vendor configuration file does not exist at {0}.", path);
				throw new VendorConfigException(msg);
			}
			

			XmlReader xmlReader = null;

			try
			{
				xmlReader = XmlReader.Create(path);

				XmlSerializer ser = new XmlSerializer(typeof(VendorConfig));

				// CanDeserialize checks that the root element matches VendorConfig, and a file
				// with another root becomes a VendorConfigException. XML that is not well formed
				// still surfaces as the reader's or serializer's own exception.
				if(ser.CanDeserialize(xmlReader))
				{
					return (VendorConfig)ser.Deserialize(xmlReader);
				}
				else
				{
					msg = String.Format("The vendor configuration at {0} has an error.", path);
					throw new VendorConfigException(msg);
				}
			}
			finally
			{
				// This runs on return and on throw, so the file handle is released either way.
				if(xmlReader != null)
				{	
					xmlReader.Close();
				}
			}
		}

		/// <summary>
		/// Thrown when there is a problem deserializing the vendor configuration.
		/// </summary>
		public class VendorConfigException : System.ApplicationException
		{
			public VendorConfigException()
				: base() {}
			
			public VendorConfigException (string message)
				:base (message) {}
		}
	}
}
