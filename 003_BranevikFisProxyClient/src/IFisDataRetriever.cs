/*
 * Single-method contract that both data retrievers implement.
 */
namespace Branevik.FisProxyClient {
    using Branevik.FisProxyClient.FisService;

    public interface IFisDataRetriever {
        GetFisDataResult GetData();
    }
}
