/*
 * Implements the retriever contract by reading a saved GetFisDataResult from disk. GetData blocks
 * the calling thread for one second, then deserializes test.xml with XmlSerializer. No proxy is
 * created, so no network request or credentials are involved.
 */
namespace Branevik.FisProxyClient
{
    using System.IO;
    using System.Threading;
    using System.Xml.Serialization;
    using Branevik.FisProxyClient.FisService;

    public class FisDataRetrieverTester : IFisDataRetriever
    {
        private readonly FisProxyClientConfig config;
        private readonly string street;
        private readonly string city;
        private readonly string state;
        private readonly string zip;
        private readonly string fips;
        private readonly string apn;
        /// <summary>
        /// This relative path resolves against the process's current working directory, which is
        /// not necessarily the executable's folder.
        /// </summary>
        private const string testData = ".\\test.xml";

        public FisDataRetrieverTester(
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
            Thread.Sleep(1000);

            var reader = new XmlSerializer(typeof(GetFisDataResult));
            using (var file = File.OpenRead(testData))
            {
                // Throws if the file is missing or its XML does not match GetFisDataResult.
                return (GetFisDataResult)reader.Deserialize(file);
            }
        }
    }
}
