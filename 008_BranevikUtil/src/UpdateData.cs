using System;
using System.Xml.Serialization;

namespace Branevik.Net
{
    /// <summary>
    /// The published update information: for each product of each company, its newest version,
    /// where its update file is and that file's SHA1 hash in base64. Its XML is
    /// &lt;UpdateData&gt;&lt;Product Name="" Company="" Version="" UpdateUrl="" Sha1Base64Hash="" /&gt;...&lt;/UpdateData&gt;.
    /// </summary>
    public class UpdateData
    {
        public class ProductUpdateInfo
        {
            [XmlAttribute] public string Name;
            [XmlAttribute] public string Company;
            [XmlAttribute] public string Version;
            [XmlAttribute] public string UpdateUrl;
            [XmlAttribute] public string Sha1Base64Hash;

            /// <summary>
            /// Whether the published version is newer than currentVersion.
            /// </summary>
            public bool HasUpdate(string currentVersion)
            {
                return new Version(Version) > new Version(currentVersion);
            }
        }

        [XmlElement("Product")]
        public ProductUpdateInfo[] Products = new ProductUpdateInfo[0];

        public bool HasUpdateInfo(string productName, string companyName)
        {
            return GetUpdateInfo(productName, companyName) != null;
        }

        /// <summary>
        /// The product's entry, names compared without regard to case; null when there is none.
        /// </summary>
        public ProductUpdateInfo GetUpdateInfo(string productName, string companyName)
        {
            return Array.Find(Products, p =>
                string.Equals(p.Name, productName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p.Company, companyName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
