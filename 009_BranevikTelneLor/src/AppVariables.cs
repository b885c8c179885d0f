using System.Windows.Forms;
using Branevik.Gui;

namespace Branevik.TelneLor
{
    /// <summary>
    /// TelneLor's settings beside the exe: VendorConfig.xml (through the base), CellIdConfig.xml
    /// and the help page.
    /// </summary>
    public class AppVariables : AppVariablesBase
    {
        public readonly CellIdConfig CellIds;

        public AppVariables() : base("2026", 7.0f)
        {
            CellIds = CellIdConfig.DeserializeFromXml(Application.StartupPath + "\\CellIdConfig.xml");
        }

        public string HelpFile
        {
            get { return Application.StartupPath + "\\TelneLor.html"; }
        }
    }
}
