/*
 * Fetches property data for one address or parcel. The constructor captures the config and the
 * search fields. Each GetData call opens a fresh proxy through WebServiceCreator, sends the
 * config's user id and password with all six fields in one GetFisData request, and disposes the
 * proxy.
 */
namespace Branevik.FisProxyClient
{
    using Branevik.FisProxyClient.FisService;

    public class FisDataRetriever : IFisDataRetriever
    {
        private readonly FisProxyClientConfig config;
        private readonly string street;
        private readonly string city;
        private readonly string state;
        private readonly string zip;
        private readonly string fips;
        private readonly string apn;

        public FisDataRetriever(
            FisProxyClientConfig config,
            string street,
            string city,
            string state,
            string zip,
            string fips,
            string apn)
        {
            this.config = config;
            this.street = street;
            this.city = city;
            this.state = state;
            this.zip = zip;
            this.fips = fips;
            this.apn = apn;
        }

        public GetFisDataResult GetData()
        {
            // The proxy is disposed whether the call returns or throws. Service faults and network
            // errors reach the caller unchanged.
            using (var service = WebServiceCreator.CreateService(this.config))
            {
                return service.GetFisData(this.config.UserId, this.config.Password,
                    this.street, this.city, this.state, this.zip, this.fips, this.apn);
            }
        }
    }
}
