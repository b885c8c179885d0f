/*
 * Requests a password reset by user name and secret answer. Unlike the other callers, it sends no
 * credentials from the config. The config only supplies the endpoint through WebServiceCreator.
 */
namespace Branevik.FisProxyClient
{
    using Branevik.FisProxyClient.FisService;

    public class PasswordReseter
    {
        private readonly FisProxyClientConfig config;
        private readonly string userName;
        private readonly string secretAnswer;

        public PasswordReseter(FisProxyClientConfig config, string userName, string secretAnswer)
        {
            this.config = config;
            this.userName = userName;
            this.secretAnswer = secretAnswer;
        }

        public GeneralResult ResetPassword()
        {
            using (var service = WebServiceCreator.CreateService(this.config))
            {
                // Arguments go in name-then-answer order.
                return service.ResetPassword(this.userName, this.secretAnswer);
            }
        }
    }
}
