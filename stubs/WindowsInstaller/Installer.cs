// Stand-in for the Windows Installer's automation object (ProgId WindowsInstaller.Installer), which is
// not here. Its installed products are the lines of products.txt in the folder named by the environment
// variable MSI_PRODUCTS_DIR (else this assembly's folder): "product code<TAB>upgrade code<TAB>name".
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Branevik.Stubs.WindowsInstaller
{
    [ComVisible(true)]
    [ProgId("WindowsInstaller.Installer")]
    public class Installer
    {
        private const int InstallStateAbsent = 2;
        private readonly string productsFile;

        public Installer()
        {
            string dir = Environment.GetEnvironmentVariable("MSI_PRODUCTS_DIR");
            productsFile = Path.Combine(string.IsNullOrEmpty(dir) ? AppDomain.CurrentDomain.BaseDirectory : dir, "products.txt");
        }

        private List<string[]> Products()
        {
            List<string[]> products = new List<string[]>();
            if (File.Exists(productsFile))
                foreach (string line in File.ReadAllLines(productsFile))
                    if (line.Trim().Length > 0)
                        products.Add(line.Split('\t'));
            return products;
        }

        /// <summary>
        /// The product codes of the installed products with that upgrade code.
        /// </summary>
        public string[] RelatedProducts(string upgradeCode)
        {
            return Products().FindAll(p => string.Equals(p[1], upgradeCode, StringComparison.OrdinalIgnoreCase))
                .ConvertAll(p => p[0]).ToArray();
        }

        /// <summary>
        /// Only the absent state is supported: the product is removed.
        /// </summary>
        public void ConfigureProduct(string productCode, int installLevel, int installState)
        {
            if (installState != InstallStateAbsent)
                throw new NotSupportedException("The stand-in only removes products.");
            List<string[]> products = Products();
            if (products.RemoveAll(p => string.Equals(p[0], productCode, StringComparison.OrdinalIgnoreCase)) == 0)
                throw new ArgumentException("Unknown product " + productCode + ".");
            File.WriteAllLines(productsFile, products.ConvertAll(p => string.Join("\t", p)).ToArray());
        }
    }
}
