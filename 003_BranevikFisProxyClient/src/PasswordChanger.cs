/*
 * Changes the account password. The config's current credentials authenticate the call, and the
 * new value captured at construction is sent unchanged as the third argument.
 */
namespace Branevik.FisProxyClient
{
    using Branevik.FisProxyClient.FisService;

    public class PasswordChanger
    {
        private readonly FisProxyClientConfig config;
        private readonly string newSha1Password;

        public PasswordChanger(FisProxyClientConfig config, string newSha1Password)
        {
            this.config = config;
            this.newSha1Password = newSha1Password;
        }

        public GeneralResult ChangePassword()
        {
            // Each call uses its own short-lived proxy.
            using (var service = WebServiceCreator.CreateService(this.config))
            {
                return service.ChangePassword(this.config.UserId, this.config.Password, this.newSha1Password);
            }
        }
    }
}
