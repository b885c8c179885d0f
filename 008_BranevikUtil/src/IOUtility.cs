/*
 * Shared helpers: modal error and information message boxes titled with the application's product
 * name, and a file's SHA1 digest as base64 text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Branevik.Util
{
    public static class IOUtility
    {
        public static void ShowErrorDialog(IWin32Window owner, string text)
        {
            MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfoDialog(IWin32Window owner, string text)
        {
            MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The SHA1 hash of the file's bytes, in base64.
        /// </summary>
        public static string Sha1HashFile(string path)
        {
            // The file is hashed as a stream, not loaded whole, and the 20-byte digest encodes to
            // 28 base64 characters.
            using (SHA1 sha = SHA1.Create())
            using (FileStream stream = File.OpenRead(path))
                return Convert.ToBase64String(sha.ComputeHash(stream));
        }
    }
}
