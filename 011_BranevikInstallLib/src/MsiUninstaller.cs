/*
 * Removes installed products through the Windows Installer automation object, reached by
 * late-bound reflection calls. DoUninstall lists the products registered under the upgrade code
 * and sets each one absent. The first failure stops the loop.
 */
using System;
using System.Reflection;
using Microsoft.VisualBasic;

namespace Branevik.Lib.Install
{
    /// <summary>
    /// Removes every installed product related to an upgrade code, through the Windows Installer's
    /// automation object.
    /// </summary>
    public class MsiUninstaller
    {
        /// <summary>
        /// Windows Installer automation values: install state 2 means absent, which removes the
        /// product, and install level 0 means the default level.
        /// </summary>
        private const int InstallStateAbsent = 2;
        private const int InstallLevelDefault = 0;
        private readonly string upgradeCode;

        public MsiUninstaller(string upgradeCode)
        {
            this.upgradeCode = upgradeCode;
        }

        public void DoUninstall()
        {
            object installer = Interaction.CreateObject("WindowsInstaller.Installer");
            foreach (object product in (System.Collections.IEnumerable)Call(installer, "RelatedProducts", upgradeCode))
            {
                Call(installer, "ConfigureProduct", product, InstallLevelDefault, InstallStateAbsent);
            }
        }

        private static object Call(object target, string name, params object[] args)
        {
            try
            {
                // GetProperty is included because RelatedProducts is a property that takes an
                // argument, while ConfigureProduct is a method. The reflection wrapper is
                // unwrapped so callers see the installer's own exception, but rethrowing it this
                // way loses the inner stack trace.
                return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
