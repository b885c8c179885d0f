/*
 * Builds the SOAP proxy used by the retriever and account classes. Ownership passes to the caller,
 * who must dispose the proxy.
 */
namespace Branevik.FisProxyClient
{
    using System;
    using Branevik.FisProxyClient.FisService;

    public static class WebServiceCreator
    {
        public static Service CreateService(FisProxyClientConfig config)
        {
            Service service = null;
            try
            {
                service = new Service();

                // A ServiceUrl of "  " trims to empty, so the constructor's default URL stays. A
                // null ServiceUrl throws here and is handled by the catch.
                if (config.ServiceUrl.Trim() != string.Empty)
                {
                    service.Url = config.ServiceUrl;
                }

                return service;
            }
            catch (Exception)
            {
                // Disposes the partly built proxy before rethrowing.
                if (service != null)
                {
                    service.Dispose();
                }

                throw;
            }
        }
    }
}
