/*
 * Checks the configured credentials against the service. DoLogin creates a proxy, sends the
 * config's user id and password, and disposes the proxy before the LoginResult reaches the caller.
 */
namespace Branevik.FisProxyClient
{
    using Branevik.FisProxyClient.FisService;
    using Service = Branevik.FisProxyClient.FisService.Service;

    public sealed class Loginer
    {
        private readonly FisProxyClientConfig config;

        public Loginer(FisProxyClientConfig config)
        {
            this.config = config;
        }

        public LoginResult DoLogin()
        {
            using (Service service = WebServiceCreator.CreateService(this.config))
            {
                return service.Login(this.config.UserId, this.config.Password);
            }
        }
    }
}
