/*
 * Holds the credentials and endpoint that the service callers pass along. The three values are
 * fixed at construction. ClientVersion reads the running Windows Forms application's product
 * version.
 */
namespace Branevik.FisProxyClient
{
    using System.Windows.Forms;

    public class FisProxyClientConfig
    {
        public readonly string UserId;
        public readonly string Password;
        public readonly string ServiceUrl;

        public string ClientVersion
        {
            get
            {
                return Application.ProductVersion;
            }
        }

        public FisProxyClientConfig(string userId, string password, string serviceUrl)
        {
            this.UserId = userId;
            this.Password = password;
            this.ServiceUrl = serviceUrl;
        }
    }
}
