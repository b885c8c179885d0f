namespace Branevik.FisProxyClient
{
    using Branevik.FisProxyClient.FisService;

    /// <summary>
    /// Changes the secret question and answer for the signed-in user.
    /// </summary>
    public class SecretChanger
    {
        private readonly FisProxyClientConfig config;
        private readonly string email;
        private readonly string secretQuestion;
        private readonly string secretAnswer;

        public SecretChanger(FisProxyClientConfig config, string email, string secretQuestion, string secretAnswer)
        {
            this.config = config;
            this.email = email;
            this.secretQuestion = secretQuestion;
            this.secretAnswer = secretAnswer;
        }

        public GeneralResult ChangeSecret()
        {
            // Authenticates with the config credentials, then sends the new email, question and
            // answer in that argument order.
            // The proxy lives only for this one call.
            using (var service = WebServiceCreator.CreateService(this.config))
            {
                return service.ChangeSecret(this.config.UserId, this.config.Password, this.email, this.secretQuestion, this.secretAnswer);
            }
        }
    }
}
