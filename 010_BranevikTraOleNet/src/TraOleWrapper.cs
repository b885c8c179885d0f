using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

namespace Branevik.TraOleNet
{
    /// <summary>
    /// Holds TRA's OLE automation object, obtained by its ProgId, and makes late-bound calls on it.
    /// When TRA cannot be reached the wrapper holds nothing and IsRunning is false.
    /// </summary>
    public class TraOleWrapper : IDisposable
    {
        public const string ProgId = "TRA.Application";
        private object tra;

        public TraOleWrapper()
        {
            try
            {
                tra = Interaction.CreateObject(ProgId);
            }
            catch (Exception)
            {
                tra = null;
            }
        }

        public bool IsRunning()
        {
            return tra != null && (bool)Call("IsRunning");
        }

        /// <summary>
        /// Calls the named method of TRA's automation object.
        /// </summary>
        public object Call(string method, params object[] args)
        {
            if (tra == null)
                throw new InvalidOperationException("TRA is not running.");
            try
            {
                return tra.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, tra, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public void Dispose()
        {
            if (tra != null && Marshal.IsComObject(tra))
                Marshal.ReleaseComObject(tra);
            tra = null;
        }
    }
}
