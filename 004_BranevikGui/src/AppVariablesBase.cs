using System;

namespace Branevik.Gui
{
	/// <summary>
	/// Represents some of the common variables needed by UI apps.
	/// </summary>
	public class AppVariablesBase
	{
		private readonly string copyrightYear;

		/// <summary>
		/// The minimum allowable version of the TRA that the remote data is generated for.
		/// </summary>
		public float MinTraVersion;

		/// <summary>
		/// Contents of VendorConfig.xml.
		/// </summary>
        public readonly VendorConfig VendorInfo;
		

		#region Properties
		/// <summary>
		/// Per-user roaming folder plus company and product, e.g.
		/// "...\Roaming\&lt;CompanyName&gt;\&lt;ProductName&gt;", with no trailing backslash. The
		/// folder is not created here.
		/// </summary>
		public string AppDataDir
		{
			get
			{
				string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

				if(!dir.EndsWith("\\")) 
				{
					dir += "\\";
				}
				dir = String.Format("{0}{1}\\{2}", dir, this.VendorInfo.CompanyName, this.VendorInfo.ProductName);
				return dir;
			}
		}


		/// <summary>
		/// TEMP or TMP plus the product name, e.g. "%TEMP%\&lt;ProductName&gt;". It falls under
		/// AppDataDir when neither variable is set.
		/// </summary>
		public string AppTempDataDir
		{
			get
			{
				string dir = this.GetTempDir();

				if(!dir.EndsWith("\\"))
				{
					dir += "\\";
				}
				dir += this.VendorInfo.ProductName;
				return dir;
			}
		}

		/// <summary>
		///	Gets the the TEMP variable directory set in the environment.  If this is not set,
		///	a TEMP directory is created under the application data directory.
		/// </summary>
		/// <returns>TEMP dir</returns>
		private string GetTempDir()
		{
			string tempDir = this.GetTempOrTmpPath();

			if(tempDir == null || tempDir.Trim().Length == 0)
			{
				return this.AppDataDir + "\\TEMP";
			}
			return tempDir;
		}

		/// <summary>
		/// Gets TEMP, or TMP, in that order, defined in environment.
		/// </summary>
		/// <returns>TEMP or TMP, or null if both are not defined.</returns>
		private string GetTempOrTmpPath()
		{
			string temp = Environment.GetEnvironmentVariable("TEMP");

			// A blank TEMP counts as unset. TMP is returned unchecked, and GetTempDir tests it for
			// blank.
			if(temp == null || temp.Trim().Length == 0)
			{
				return Environment.GetEnvironmentVariable("TMP");
			}
			else
			{
				return temp;
			}
		}

		public String InternalCompanyName
		{
			get{return System.Windows.Forms.Application.CompanyName;}
		}

		public String InternalProductName
		{
			get{return System.Windows.Forms.Application.ProductName;}
		}

		public String ProductVersion
		{
			get{return System.Windows.Forms.Application.ProductVersion;}
		}

		public String ProductCopyright
		{
			get{return string.Format("{0} {1} {2}", "©" , this.InternalCompanyName, copyrightYear);}
		}
		#endregion

		public AppVariablesBase(string copyrightYear, float minTraVersion)
		{
			this.MinTraVersion = minTraVersion;
			this.copyrightYear = copyrightYear;

            // Reads VendorConfig.xml beside the executable. A missing or unreadable file throws,
            // so the object is never built. Both path properties depend on VendorInfo.
            string vendorConfigPath = System.Windows.Forms.Application.StartupPath + "\\VendorConfig.xml";
            this.VendorInfo = Branevik.Gui.VendorConfig.DeserializeFromXml(vendorConfigPath);
		}
	}
}
